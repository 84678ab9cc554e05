// The host's part: builds the four scenes, turns typed lines into key presses and collisions, runs frames and
// prints what the screen would show. The sounds are blank placeholder clips that only have a name.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {

	public static void Main() {
		Boot();
		string line;
		// Stops at end of input or once something calls Application.Quit; a failing line prints
		// only its innermost exception's message, and the status line prints after every line,
		// failed or not.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			try { Run(line); } catch (Exception e) { Console.WriteLine(e.GetBaseException().Message); }
			Console.WriteLine(Status());
		}
	}

	public static void Boot() {
		// The first pair is loaded at once, and LoadLevel passes the chosen pair's index to kept
		// objects, so the order matters. The level-2 lambda drops the bricks transform that Field
		// returns, which level 1 hands to the controller.
		Application.Boot(("Title", Title), ("ArkanoidLevel1", Level1), ("ArkanoidLevel2", () => Field()), ("EndScreen", End));
	}

	public static void Run(string line) {
		// An empty line has no first word and throws, which Main reports.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// An optional third word sets the frame count: "hold RightArrow 2" keeps the arrow down
		// for two frames. A pressed key lasts only one frame because each frame releases it, while
		// held keys are cleared after all the frames have run.
		int frames = word.Length > 2 ? int.Parse(word[2]) : 1;
		switch (word[0]) {
			case "press": Input.Press(Enum.Parse<KeyCode>(word[1])); break;
			case "hold": Input.held.Add(Enum.Parse<KeyCode>(word[1])); break;
			case "wait": frames = int.Parse(word[1]); break;
			// Find returns the first active object of that name, so "hit Brick" strikes whichever
			// of the five bricks comes first among those left.
			case "hit": GameObject.Find("Ball").SendMessage("OnCollisionEnter2D", new Collision2D { collider = GameObject.Find(word[1]).GetComponent<Collider2D>() }); break;
			case "catch":
				// Only active powerups are found, so the inactive prefabs are never caught, only
				// their falling clones.
				foreach (PowerUpScript powerup in Object.FindObjectsOfType<PowerUpScript>()) powerup.gameObject.SendMessage("OnTriggerEnter2D", GameObject.Find("Racket").GetComponent<Collider2D>());
				break;
			// An unknown word runs no frame and leaves held keys as they are.
			default: return;
		}
		for (int i = 0; i < frames; i++) Application.Frame();
		Input.held.Clear();
	}

	public static string Status() {
		string status = Application.loadedLevelName;
		// Parts appear in creation order, and a font size of zero is left out.
		foreach (GUIText text in Object.FindObjectsOfType<GUIText>()) status += " | " + text.text + (text.fontSize == 0 ? "" : " (size " + text.fontSize + ")");
		foreach (Ball ball in Object.FindObjectsOfType<Ball>()) status += " | ball velocity " + ball.rigidbody2D.velocity + " speed " + ball.speed;
		// The casts drop z, so the scale's zero z never shows.
		foreach (ArkanoidRacket racket in Object.FindObjectsOfType<ArkanoidRacket>()) status += " | racket " + (Vector2)racket.transform.position + " scale " + (Vector2)racket.transform.localScale;
		foreach (PowerUpScript powerup in Object.FindObjectsOfType<PowerUpScript>()) status += " | " + powerup.name + " at " + (Vector2)powerup.transform.position;
		return status;
	}

	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
	static AudioClip Clip(string name) => new AudioClip { name = name };

	static void Title() {
		LeaveTitle title = Add<LeaveTitle>("Title");
		title.space = KeyCode.Space;
		title.enter = Clip("enter");
	}

	static void Level1() {
		LevelController controller = Add<LevelController>("LevelController");
		controller.gameObject.AddComponent<DontDestroy>();
		controller.scoreText = Text("Score");
		controller.lives = Text("Lives");
		controller.lengthPowerup = Prefab("Length Powerup");
		controller.lifePowerup = Prefab("Life Powerup");
		controller.speedPowerup = Prefab("Speed Powerup");
		controller.bricks = Field();
	}

	static GUIText Text(string name) {
		GUIText text = Add<GUIText>(name);
		text.gameObject.AddComponent<DontDestroy>();
		return text;
	}

	// Prefabs are inactive and outlive level loads; only their clones run.
	static Transform Prefab(string name) {
		PowerUpScript powerup = Add<PowerUpScript>(name);
		// Being inactive also hides them from Find and FindObjectsOfType, and so from Status and
		// "catch".
		powerup.gameObject.SetActive(false);
		Object.DontDestroyOnLoad(powerup.gameObject);
		return powerup.transform;
	}

	// What both levels hold: the racket, the ball, the bottom wall and the bricks.
	static Transform Field() {
		ArkanoidRacket racket = Add<ArkanoidRacket>("Racket");
		racket.left = KeyCode.LeftArrow;
		racket.right = KeyCode.RightArrow;
		racket.transform.position = new Vector2(0, -12);
		racket.transform.localScale = new Vector3(2.5f, 2.5f, 0);
		// The stub's Translate turns each move by this z angle, in effect mapping a move of (a, b)
		// to (−b, a).
		racket.transform.rotation.eulerAngles = new Vector3(0, 0, 90);
		racket.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 0.5f);
		Ball ball = Add<Ball>("Ball");
		ball.gameObject.AddComponent<Rigidbody2D>();
		ball.space = KeyCode.Space;
		ball.racketHit = Clip("racketHit");
		ball.brickHit = Clip("brickHit");
		ball.powerupSound = Clip("powerupSound");
		Add<BoxCollider2D>("BottomWall");
		Transform bricks = new GameObject("Bricks").transform;
		// All the bricks share one name. The parent's childCount counts only those still in the
		// engine, so it drops as bricks are destroyed.
		for (int i = 0; i < 5; i++) Add<BoxCollider2D>("Brick").transform.parent = bricks;
		return bricks;
	}

	static void End() {
		EndScreen end = Add<EndScreen>("EndScreen");
		end.space = KeyCode.Space;
		end.esc = KeyCode.Escape;
	}
}

/*
 * Drives the game with the same text lines the host reads, then checks the sounds printed and the
 * status line that follows them. The engine state is static, so the constructor resets it for each
 * test: it seeds Random with 0, boots to the title and runs 152 frames (one for the press, 151
 * waiting), so every test begins in level 1. Play routes console output into a fresh writer on
 * each call, so its result holds only that call's sounds followed by the status.
 */
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	// Seeds for Random: 0 drops nothing on the first dozen bricks; the others drop the named powerup on the first.
	const int Length = 35, Life = 146, Speed = 102;

	public GameTests() {
		Random.seed = 0;
		Program.Boot();
		Play("press Space", "wait 151");
	}

	static string Play(params string[] lines) {
		StringWriter sounds = new StringWriter();
		System.Console.SetOut(sounds);
		foreach (string line in lines) Program.Run(line);
		return sounds + Program.Status();
	}

	static LevelController Controller => GameObject.Find("LevelController").GetComponent<LevelController>();

	[Fact]
	public void SpaceOnTheTitlePlaysEnterAndLoadsLevel1ThreeSecondsLater() {
		Program.Boot();
		// The press takes one frame and the wait 148 more, so 149 frames pass on the title; the
		// two frames of the next line cross the point where level 1 loads.
		Assert.Equal("sound: enter\nTitle", Play("press Space", "wait 148"));
		Assert.StartsWith("ArkanoidLevel1 | Score: 0 | Chances Left: 9", Play("wait 2"));
	}

	[Fact]
	public void LeftAndRightMoveTheTurnedRacket075Sideways() {
		// Two held frames at 0.75 each give x 1.5; one frame of LeftArrow takes a single step back
		// to 0.75.
		Assert.Contains("racket (1.5, -12)", Play("hold RightArrow 2"));
		Assert.Contains("racket (0.75, -12)", Play("hold LeftArrow 1"));
	}

	[Fact]
	public void UpAndDownMoveAnUprightRacket075AlongY() {
		// The new object has no rotation, so the stub's Translate moves it along the world's own
		// y.
		MoveRacket racket = new GameObject("Upright").AddComponent<MoveRacket>();
		racket.up = KeyCode.UpArrow;
		racket.down = KeyCode.DownArrow;
		Play("hold UpArrow 2");
		Assert.Equal(1.5f, racket.transform.position.y);
		Play("hold DownArrow 1");
		Assert.Equal(0.75f, racket.transform.position.y);
	}

	[Fact]
	public void SpaceLaunchesTheBallDownOnlyOnce() {
		Assert.Contains("ball velocity (0, -20) speed 20", Play("press Space"));
		// The racket hit raises the speed to 21, and the second Space leaves the velocity pointing
		// up, so Space launches only once.
		Assert.Contains("ball velocity (0, 21) speed 21", Play("hit Racket", "press Space"));
	}

	[Fact]
	public void TheRacketSendsTheBallUpAwayFromItsCentreOneFaster() {
		string screen = Play("press Space", "hold RightArrow 2", "hit Racket");
		Assert.StartsWith("sound: racketHit", screen);
		// The racket sits at x 1.5, right of the ball. The new velocity still has length 21: 1.74²
		// + 20.93² ≈ 441 = 21².
		Assert.Contains("ball velocity (-1.74, 20.93) speed 21", screen);
	}

	[Fact]
	public void ABrickHitRemovesTheBrickAndScoresSixTimesTheSpeed() {
		string screen = Play("press Space", "hit Racket", "hit Brick");
		Assert.Contains("sound: brickHit", screen);
		// 126 = 6 × 21, the speed after the racket hit.
		Assert.Contains("Score: 126", screen);
		Assert.DoesNotContain("Powerup", screen);
		Assert.Equal(4, GameObject.Find("Bricks").transform.childCount);
	}

	[Fact]
	public void AMissResetsBallRacketAndPowerupsAndCostsAChance() {
		Random.seed = Length;
		Play("press Space", "hit Brick", "catch");
		Controller.Powerup(new Vector3(0, -10, 0));
		// The Length powerup caught earlier widened the racket; after the miss its scale is back
		// to 2.5 and the dropped powerups are gone.
		Assert.EndsWith("Chances Left: 8 | ball velocity (0, 0) speed 0 | racket (0, -12) scale (2.5, 2.5)", Play("hit BottomWall"));
	}

	[Fact]
	public void EachTenThousandPointsPayOneChanceOnce() {
		Controller.AddScore(10000);
		// 10000 and then 20000 points cross one threshold each, taking chances from 9 to 10 to 11.
		Assert.Contains("Chances Left: 10", Play("wait 2"));
		Controller.AddScore(10000);
		Assert.Contains("Chances Left: 11", Play("wait 2"));
	}

	[Fact]
	public void ClearingLevel1LoadsLevel2WithScoreAndChancesKept() {
		// The miss takes chances from 9 to 8. With no racket hit the speed stays 20, so five
		// bricks score 5 × 6 × 20 = 600.
		Play("press Space", "hit BottomWall", "press Space");
		string screen = Play("hit Brick", "hit Brick", "hit Brick", "hit Brick", "hit Brick");
		Assert.EndsWith("ArkanoidLevel2 | Score: 600 | Chances Left: 8 | ball velocity (0, 0) speed 0 | racket (0, -12) scale (2.5, 2.5)", screen);
		Assert.Contains("speed 22.5", Play("press Space", "hit Racket"));
	}

	[Theory]
	[InlineData("hit BottomWall", 9, "600")]
	[InlineData("hit Brick", 5, "1200")]
	public void TheLastMissOrClearingLevel2EndsWithTheBareScore(string line, int times, string score) {
		// This reaches level 2 with 600 points and 8 chances. Nine misses or five more bricks (600
		// + 5 × 120 = 1200) then lead to the end screen.
		Play("press Space", "hit Brick", "hit Brick", "hit Brick", "hit Brick", "hit Brick", "press Space");
		for (int i = 0; i < times; i++) Play(line);
		Assert.Equal("EndScreen | " + score + " (size 84)", Program.Status());
	}

	[Theory]
	[InlineData(Length, "scale (2.5, 4)")]
	[InlineData(Life, "Chances Left: 10")]
	[InlineData(Speed, "speed 20")]
	public void ADroppedPowerupFallsAndACatchGivesItsEffect(int seed, string effect) {
		Random.seed = seed;
		Assert.Contains("Powerup(Clone) at (0, -10.1)", Play("press Space", "hit Racket", "hit Brick"));
		string screen = Play("catch");
		Assert.StartsWith("sound: powerupSound", screen);
		Assert.Contains(effect, screen);
		Assert.DoesNotContain("Powerup", screen);
	}

	[Fact]
	public void APowerupTouchingAWallVanishes() {
		Random.seed = Life;
		Play("press Space", "hit Brick");
		// Sends the trigger with the bottom wall's collider, the way "catch" does with the
		// racket's.
		Object.FindObjectsOfType<PowerUpScript>()[0].gameObject.SendMessage("OnTriggerEnter2D", GameObject.Find("BottomWall").GetComponent<Collider2D>());
		Assert.DoesNotContain("Powerup", Play());
	}

	[Fact]
	public void SpaceOnTheEndScreenStartsANewGameAndEscapeQuits() {
		for (int i = 0; i < 9; i++) Play("hit BottomWall");
		Play("press Escape");
		Assert.True(Application.quitRequested);
		// Space loads level 1 again with the score back at 0 and 9 chances.
		Assert.StartsWith("ArkanoidLevel1 | Score: 0 | Chances Left: 9 | ball", Play("press Space", "wait 1"));
	}
}

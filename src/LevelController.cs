/*
 * Tracks score, lives and level, and shows them in the HUD texts. Update awards a life every 10000
 * points, loads ArkanoidLevel2 once level 1's bricks are gone, and ends the game when lives run
 * out or level 2 is cleared. Ball reports scores and misses here, and asks Powerup to spawn
 * pickups.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
	
	public Transform ball;
	public Transform bricks;
	public Transform bricks2;
	public GUIText scoreText;
	public GUIText lives;
	public int score;
	public int livesLeft;
	public int level;
	public int mod;
	private int lifeCounter;
	public Transform lengthPowerup;
	public Transform lifePowerup;
	public Transform speedPowerup;
	public Transform racket;


	// Use this for initialization
	void Start () {

		level=1;
		score = 0;
		livesLeft = 9;
		UpdateScore();
		UpdateLives();
		lifeCounter = 1;
		racket = GameObject.Find("Racket").transform;

	}
	
	// Update is called once per frame
	void Update () {

		// At score 23000, mod is 2, so the bonus fires while lifeCounter is 2 and then waits for
		// 30000.
		mod = score/10000;

		if(mod==lifeCounter){
			
			livesLeft++;
			UpdateLives();
			lifeCounter++;
			
		}

		if(livesLeft == 0){
			
			EndScreen();

		}

		if(level==1 && bricks.childCount == 0){

			Application.LoadLevel("ArkanoidLevel2");
			level = 2;

		}

		// bricks2 stays null until OnLevelWasLoaded fills it, which keeps this check off before
		// level 2 exists.
		if(level==2 && bricks2 != null && bricks2.childCount == 0){
			
			EndScreen();

		}



	}

	void UpdateScore(){

		scoreText.text = "Score: "+score;

	}

	void UpdateLives(){
		
		lives.text = "Chances Left: "+livesLeft;
		
	}

	public void AddScore(int newScoreValue){

		score += newScoreValue;
		
		UpdateScore();
		
	}

	public void MissCountUp(){

		livesLeft--;
		UpdateLives();

	}

	public void AddLife(){
		
		livesLeft++;
		UpdateLives();
		
	}

	void EndScreen(){

		level = 3;
		livesLeft = 9;
		Destroy(lives.gameObject);
		scoreText.enabled = false;
		scoreText.transform.position = new Vector2(.7f,.65f);
		scoreText.text = ""+score;
		scoreText.fontSize = 84;
		Application.LoadLevel("EndScreen");
		scoreText.enabled = true;
		Destroy(gameObject);

	}

	/// <summary>
	/// The parameter is the loaded scene's build index and hides the level field.
	/// </summary>
	void OnLevelWasLoaded(int level){

		if(level == 2){

			bricks2 = GameObject.Find("Bricks").transform;
			ball = GameObject.Find("Ball").transform;
			racket = GameObject.Find("Racket").transform;

		}

	}

	public void Powerup(Vector3 position){
		
		// Yields 1 to 3, so each of the three power-ups is equally likely.
		int powerup = Random.Range(1,4);
		
		if(powerup==1){
			
			Instantiate(lengthPowerup,position,Quaternion.identity);
			
		}
		
		if(powerup==2){
			
			Instantiate(lifePowerup,position, Quaternion.identity);
			
		}
		
		if(powerup==3){
			
			Instantiate(speedPowerup, position, Quaternion.identity);
			
		}
		
	}

	public void RacketSize(){

		// Undoes the Length power-up's taller scale after a miss.
		racket.localScale = new Vector3(2.5f,2.5f,0);

	}


}

/*
 * Keeps the ball at (0, -10) until the space key launches it downward at speed 20. Racket hits
 * steer the ball by where it struck and add 1 or 2.5 to its speed on levels 1 and 2. Brick hits
 * destroy the brick, add score and may drop a power-up. Reaching the bottom wall resets the ball,
 * costs a life and restores the racket size.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	public float speed;
	public LevelController levelController;
	public KeyCode space;
	public int powerup;
	public bool inMotion;
	public AudioClip racketHit;
	public AudioClip powerupSound;
	public AudioClip brickHit;
	private bool start = true;


	// Use this for initialization
	void Start () {

		levelController = GameObject.Find("LevelController").GetComponent<LevelController>();
		Reset();
		
	}
	// Update is called once per frame
	void Update () {

		if(start){
			
			if(Input.GetKeyDown(space)){
				
				speed = 20f;
				rigidbody2D.velocity = -Vector2.up*speed;
				start = false;
				inMotion = true;
				
			}

		}


	}


	/// <summary>
	/// Divides the ball's offset from the racket centre by nine times the collider width, so an
	/// offset of 1 on width 2 gives 1/18 and a nearly vertical bounce.
	/// </summary>
	float hitFactor(Vector2 ballPos, Vector2 racketPos, float racketWidth) {
		
		return (ballPos.x - racketPos.x) / (racketWidth*9f);
		
	}

	void OnCollisionEnter2D(Collision2D col)
	{

		if(col.gameObject.name=="Racket"){
			
			AudioSource.PlayClipAtPoint(racketHit,transform.position,1);
			float x = hitFactor(transform.position, col.transform.position, ((BoxCollider2D)col.collider).size.x);
			Vector2 dir = new Vector2(x, 1).normalized;
			
			
			if(levelController.level==1){
				
				speed+=1f;
				
			}
			
			if(levelController.level==2){
				
				speed+=2.5f;
				
				
			}
			
			rigidbody2D.velocity = dir * speed;
			
		}

		if(col.gameObject.name=="Brick"){

			AudioSource.PlayClipAtPoint(brickHit,transform.position,1);
			Destroy(col.gameObject);
			levelController.AddScore(6*(int)speed);
			// The integer range excludes 50, so a power-up drops one time in 49.
			powerup = Random.Range(1,50);
			
			if(powerup==1){
				
				levelController.Powerup(transform.position);

				
			}

		}

		if(col.gameObject.name=="BottomWall"){
			
			Reset();
			levelController.MissCountUp();
			levelController.RacketSize();
			inMotion=false;

		}


	}

	public void Reset(){

		speed = 0;
		transform.position = new Vector2(0f,-10f);
		start = true;
		rigidbody2D.velocity = Vector2.zero;

	}


	public void PowerupSound(){
		
		AudioSource.PlayClipAtPoint(powerupSound,transform.position,.25f);
		
	}


}

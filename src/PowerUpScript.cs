/*
 * A pickup that falls 0.1 units per physics step and vanishes once the ball stops moving. When the
 * racket touches it, its clone name picks the effect: an extra life, a taller racket, or ball
 * speed 20.
 */
using UnityEngine;

public class PowerUpScript : MonoBehaviour {

	public Transform racket;
	public Ball ball;
	public LevelController levelController;
	public string powerUp;
	float speed = .1f;

	// Use this for initialization
	void Start () {

		racket = GameObject.Find("Racket").transform;
		ball = GameObject.Find("Ball").GetComponent<Ball> ();
		levelController = GameObject.Find("LevelController").GetComponent<LevelController>();
		powerUp = gameObject.name;

	}
	
	void FixedUpdate () {

		transform.Translate(-Vector2.up*speed);
		if(ball.inMotion==false){
			Destroy(gameObject);
		}

	}

	void OnTriggerEnter2D(Collider2D collider){

		if(collider.name == "Racket"){

			ball.PowerupSound();
			switch(powerUp){

				case "Life Powerup(Clone)":
					levelController.AddLife();
					break;

				case "Length Powerup(Clone)":
					
					racket.localScale = new Vector3(2.5f,4f,0f);
					break;

				case "Speed Powerup(Clone)":

					ball.speed = 20f;
					break;

				default:
					break;
				


			}

		}

		// Any contact except the ball, the racket included, removes the pickup.
		if(collider.name!="Ball"){
			
			Destroy(gameObject);
			
		}

	}

}

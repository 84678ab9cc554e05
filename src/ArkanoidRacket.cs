/*
 * Each physics step, the right key moves it 0.75 down its local y axis and the left key 0.75 up.
 */
using UnityEngine;

public class ArkanoidRacket : MonoBehaviour {

	public KeyCode left;
	public KeyCode right;

	private void FixedUpdate() {

		if(Input.GetKey(right)){
			
			transform.Translate(new Vector2(0,-0.75f));
			
		}
		
		if(Input.GetKey(left)){
			
			transform.Translate(new Vector2(0,0.75f));
			
		}
		
	}
}

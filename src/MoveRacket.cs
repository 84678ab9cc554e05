/*
 * Each physics step, the up key moves it 0.75 up its local y axis and the down key 0.75 down.
 */
using UnityEngine;

public class MoveRacket : MonoBehaviour {

	public KeyCode up;
	public KeyCode down;

	private void FixedUpdate() {
		
		if(Input.GetKey(up)){
			
			transform.Translate(new Vector2(0,0.75f));
			
		}
		
		if(Input.GetKey(down)){
			
			transform.Translate(new Vector2(0,-0.75f));
			
		}
		
	}
}

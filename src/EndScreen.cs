using UnityEngine;

public class EndScreen : MonoBehaviour {

	public KeyCode space;
	public KeyCode esc;
	public int score;
	public GUIText scoreText;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(space)){
			
			// Removes the persisted score object first so a new game starts with a fresh one.
			Destroy(GameObject.Find("Score"));
			Application.LoadLevel("ArkanoidLevel1");
			
		}
		
		if(Input.GetKeyDown(esc)){
			
			Application.Quit();
			
		}
	}

}

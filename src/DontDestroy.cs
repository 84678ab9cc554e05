using UnityEngine;

public class DontDestroy : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Awake(){
		// Keeps this object alive across scene loads, such as the score display.
		DontDestroyOnLoad(gameObject);
	}


}

using UnityEngine;

/// <summary>
/// Only holds transform references; it has no behaviour of its own.
/// </summary>
public class CreateController : MonoBehaviour {

	public Transform levelController;
	public Transform score;
	public Transform lives;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	


	}
}

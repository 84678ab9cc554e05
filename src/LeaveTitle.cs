using UnityEngine;
using System.Collections;

public class LeaveTitle : MonoBehaviour {

	public KeyCode space;
	public AudioClip enter;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(space)){
		
			AudioSource.PlayClipAtPoint(enter,transform.position,1);
			StartCoroutine("SwitchScreen");

		}

	}

	/// <summary>
	/// The three second wait lets the enter clip play before the scene changes.
	/// </summary>
	private IEnumerator SwitchScreen(){

		yield return new WaitForSeconds(3);

		Application.LoadLevel("ArkanoidLevel1");

		

	}


}

using UnityEngine;

public class reloadrotate : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		// Turns 1.5 degrees per frame, so the spin speed follows the frame rate.
		gameObject.transform.Rotate(0f,0f,1.5f);
	}
}

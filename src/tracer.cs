using UnityEngine;
using System.Collections;

public class tracer : MonoBehaviour {

	// Use this for initialization
	IEnumerator  Start () {
		// Removes the tracer 0.2 seconds after it spawns.
		yield return new WaitForSeconds(0.2f);
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

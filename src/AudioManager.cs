using UnityEngine;
public class AudioManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	// Keeps this object when a new scene loads, so the audio carries on between scenes.
	DontDestroyOnLoad(transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

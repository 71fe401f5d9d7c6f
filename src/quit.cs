using UnityEngine;

public class quit : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick(){
		// Saves coins before closing so the count is kept for the next run.
		PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
		Application.Quit();
	}
}

/*
 * Menu screen script: Awake makes the audio manager if needed and shows banner and interstitial
 * ads, Update shows the saved coin total, and the other methods start the game, open ad links or
 * handle exiting.
 */
using UnityEngine;

public class MainUI : MonoBehaviour {
	public GameObject audioManager;
	public GameObject smallexit;
	public UILabel moneylabel;
	
	void Awake(){
		// Clones get the "(Clone)" suffix and AudioManager survives scene loads, so finding one
		// means no second copy is needed.
		if(GameObject.Find("AudioManager(Clone)")==null){
			Instantiate(audioManager, Vector3.zero,audioManager.transform.rotation);
		}
		Adunion4Unity.Instance.showBannerAd(7);
		Adunion4Unity.Instance.showInterstitialAd("gamestart");
	}
	// Update is called once per frame
	void Update () {
		if(Time.frameCount%10==0){
		moneylabel.text=""+(PlayerPrefs.GetInt("jinqian",1000));
		}
	}
	void start(){
		Application.LoadLevel(1);
	}
	void moregame(){
		Adunion4Unity.Instance.linkTo("moregame");
	}
	void exit(){
		Adunion4Unity.Instance.showInterstitialAd("gameexit");
		NGUITools.SetActive(smallexit, true);
	}
	void quit(){
		Application.Quit();
	}
	void no(){
		smallexit.SetActiveRecursively(false);
	}
	void gift(){
		Adunion4Unity.Instance.linkTo("gamescore");
	}
}

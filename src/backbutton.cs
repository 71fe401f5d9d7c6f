/*
 * Resume button that undoes playerstate's pause: shows the main panel, hides the pause panel and
 * popup labels, and restores time scale and DragCross.pause.
 */
using UnityEngine;

public class backbutton : MonoBehaviour {
	public GameObject Panelmain;
	public GameObject Panelpause;
	public UILabel addbomb;
	public UILabel addhealth;
	public UILabel addmoney;
	public UILabel nomoney;
	public UILabel addscore;
	public GameObject wave;
	public GameObject combo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick(){
		// Does nothing once health is 0 or less, so a finished game cannot be resumed from here.
		if(playerstate.health>0){
		Panelmain.SetActive(true);
		Panelpause.SetActive(false);
		addbomb.gameObject.SetActiveRecursively(false);
		addhealth.gameObject.SetActiveRecursively(false);
		addmoney.gameObject.SetActiveRecursively(false);
		wave.SetActiveRecursively(false);
		nomoney.gameObject.SetActiveRecursively(false);
		addscore.gameObject.SetActiveRecursively(false);
		combo.gameObject.SetActiveRecursively(false);
		Time.timeScale=1;
		DragCross.pause=false;
		}
	
	}
	
}

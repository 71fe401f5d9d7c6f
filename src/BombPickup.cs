/*
 * Bomb pickup that removes itself ten seconds after spawning; Interact may add a bomb and show a
 * "+1" label rising from the crosshair, then destroys the pickup.
 */
using UnityEngine;
public class BombPickup : MonoBehaviour {
	private float startTime;
	
	public UILabel addbomb;
	public GameObject firecross;
	void Start () {
		startTime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time-startTime>10){
			Destroy(gameObject);
		}
	}
	
	
	void Interact(){
		
		// At 148 or below one bomb is added; at 149 or more the pickup is used up with no gain.
		if(playerstate.bombleft<=148){
			playerstate.bombleft+=1;
			addbomb.text="+1";
			addbomb.transform.localPosition=firecross.transform.localPosition;
			addbomb.gameObject.SetActiveRecursively(true);
			TweenPosition twp=addbomb.gameObject.AddComponent<TweenPosition>();
			twp.eventReceiver=addbomb.gameObject;
			twp.callWhenFinished="hideself";
			twp.from=firecross.transform.localPosition;
			twp.to=firecross.transform.localPosition;
			twp.to.y+=50.0f;
			addbomb.alpha = 1.0f;
		}
		Destroy(gameObject);
	}
	
	
}

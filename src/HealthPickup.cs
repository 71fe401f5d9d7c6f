/*
 * Health pickup that disappears four seconds after spawning; Interact raises health toward 100,
 * shows the gain as a label rising 50 units from the crosshair, and destroys the pickup.
 */
using UnityEngine;
public class HealthPickup : MonoBehaviour {
	private float startTime;
	
	public UILabel addhealth;
	public GameObject firecross;
	void Start () {
		startTime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time-startTime>4){
			Destroy(gameObject);
		}
	}
	
	
	void Interact(){
		
		// At 90 or below a full 10 fits under 100, e.g. 85 becomes 95.
		if(playerstate.health<=90){
			playerstate.health+=10;
			addhealth.text="+10";
			addhealth.transform.localPosition=firecross.transform.localPosition;
			addhealth.gameObject.SetActiveRecursively(true);
			TweenPosition twp=addhealth.gameObject.AddComponent<TweenPosition>();
			twp.eventReceiver=addhealth.gameObject;
			twp.callWhenFinished="hideself";
			twp.from=firecross.transform.localPosition;
			twp.to=firecross.transform.localPosition;
			twp.to.y+=50.0f;
			addhealth.alpha = 1.0f;
		}else{
			// Above 90 only the gap to 100 is added, so 95 gains 5 and the label reads "+5".
			int added=100-playerstate.health;
			playerstate.health+=added;
			addhealth.text="+"+added;
			addhealth.transform.localPosition=firecross.transform.localPosition;
			addhealth.gameObject.SetActiveRecursively(true);
			TweenPosition twp=addhealth.gameObject.AddComponent<TweenPosition>();
			twp.eventReceiver=addhealth.gameObject;
			twp.callWhenFinished="hideself";
			twp.from=firecross.transform.localPosition;
			twp.to=firecross.transform.localPosition;
			twp.to.y+=50.0f;
			addhealth.alpha = 1.0f;
		}
		Destroy(gameObject);
	}
	
	
}

using UnityEngine;
public class CoinPickup : MonoBehaviour {
	private float startTime;
	
	public UILabel addmoney;
	public GameObject firecross;
	void Start () {
		startTime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Coin pickups last only 4 seconds.
		if(Time.time-startTime>4){
			Destroy(gameObject);
		}
	}
	
	
	void Interact(){
		
		// Adds coins to the in-memory count only; pause, quit or game over saves it.
		playerstate.jinqian+=10;
		addmoney.text="$+10";
		
		addmoney.transform.localPosition=firecross.transform.localPosition;
		addmoney.gameObject.SetActiveRecursively(true);
		TweenPosition twp=addmoney.gameObject.AddComponent<TweenPosition>();
		twp.eventReceiver=addmoney.gameObject;
		twp.callWhenFinished="hideself";
		twp.from=firecross.transform.localPosition;
		twp.to=firecross.transform.localPosition;
		twp.to.y+=50.0f;
		addmoney.alpha = 1.0f;
		Destroy(gameObject);
		
		
	}
	
	
}

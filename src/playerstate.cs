/*
 * Holds the player's run state in static fields that pickups, buttons and zombie scripts read and
 * change, and drives the in-game HUD. Awake tells the UI camera, zombie manager, main camera and
 * smallcross to reset; Start zeroes the run counters and loads coins and bombs from PlayerPrefs.
 * Update redraws the labels and handles keyboard aiming and mouse crosshair placement; pause
 * freezes time, shows run statistics and saves coins and bombs.
 */
using UnityEngine;
public class playerstate : MonoBehaviour{
	public float x;
	public float y;
	private float mouseX;
	private float mouseY;
	/// <summary>
	/// Static, so these values carry across scene loads until Start sets them again.
	/// </summary>
	public static int health=100;
	public static int bombleft;
	public static int ammoleft=30;
	public static int ammo=30;
	public static int jinqian;
	public static int fenshu;
	public static int combos;
	public static int mingzhong;
	public static int useedzidan;
	private void Start ()  {
		
		// Off Android the mouse always drives the crosshair; on Android mousetouch keeps its
		// Inspector value.
		if (Application.platform != RuntimePlatform.Android) {
			mousetouch=true;
		}
		
		// Turns off physics collisions between layers 8 and 10 for the whole scene.
		Physics.IgnoreLayerCollision(8,10);
		health=100;
		fenshu=0;
		useedzidan=0;
		mingzhong=0;
		combos=0;
		jinqian=PlayerPrefs.GetInt("jinqian",1000);
		bombleft=PlayerPrefs.GetInt("bomb",3);
		ammoleft=ammo;
	
	}
	public UILabel bombshu;
	public UILabel jinqianshu;
	public UILabel jinqianP;
	public UILabel jinqianG;
	public UILabel fenshuzhi;
	public GameObject firecross;
	public UISlider healthbar;
	public UILabel healthtext;
	public UILabel ammotext;
	public GameObject player;
	public GameObject shouqiang;
	public bool mousetouch;
	private void Awake(){
		// GameObject.Find returns null when no such active object exists, so all four objects must
		// be in the scene or Awake throws.
		GameObject uiCamera=GameObject.Find("Camera");
		uiCamera.BroadcastMessage("reset",SendMessageOptions.DontRequireReceiver);
		GameObject zombiemanager=GameObject.Find("ZombieManager");
		zombiemanager.SendMessage("reset",SendMessageOptions.DontRequireReceiver);
		GameObject mainCam=GameObject.Find("mainCam");
		mainCam.SendMessage("reset",SendMessageOptions.DontRequireReceiver);
		GameObject smallcross=GameObject.Find("smallcross");
		smallcross.SendMessage("reset",SendMessageOptions.DontRequireReceiver);
	}
	
	private void Update ()  {
		// Refreshes the saved-coins labels every tenth frame; the coins in play stay in jinqian
		// until pause, quit or game over saves them.
		if(Time.frameCount%10==0){
		jinqianP.text=""+PlayerPrefs.GetInt("jinqian",1000);
		jinqianG.text=""+PlayerPrefs.GetInt("jinqian",1000);
		}
		healthtext.text=""+health;
		ammotext.text=ammoleft+"/"+ammo;
		bombshu.text=""+bombleft;
		jinqianshu.text=""+jinqian;
		fenshuzhi.text=""+fenshu;
		healthbar.sliderValue=health/100.0f;
	
		
		if(Input.GetKey("w")){
			player.transform.Rotate(-Vector3.right*Time.deltaTime*10.0f);
		}
		if(Input.GetKey("s")){
			player.transform.Rotate(Vector3.right*Time.deltaTime*10.0f);
		}
		if(Input.GetKey("a")){
			player.transform.Rotate(-Vector3.up*Time.deltaTime*10.0f);
		}
		
		if(Input.GetKey("d")){
			player.transform.Rotate(Vector3.up*Time.deltaTime*10.0f);
		}
		
		if(Input.GetKey(KeyCode.Space)){
			shouqiang.BroadcastMessage("fire",SendMessageOptions.DontRequireReceiver);
		}
		
		
		
		
		// Only when the pointer is over no NGUI collider; the position is moved to a centre origin
		// and clamped, e.g. on 1280x720 a mouse at (1300, 100) puts the crosshair at (640, -260).
		if(UICamera.lastHit.collider==null && mousetouch && Input.GetMouseButton(0)){
			mouseX=Input.mousePosition.x;
			mouseY=Input.mousePosition.y;
			firecross.transform.localPosition=new Vector2(Mathf.Clamp(Input.mousePosition.x-Screen.width/2,-Screen.width/2,Screen.width/2),Mathf.Clamp(Input.mousePosition.y-Screen.height/2,-Screen.height/2,Screen.height/2));
		}
	}	
	
	public void reset(){
		health=100;
		ammoleft=ammo;
		bombleft=150;
		fenshu=0;
		// Start reloads bombleft from PlayerPrefs, so the 150 set above ends as the saved count,
		// or 3 if none.
		Start();
	}
	private void buybomb(){
		// Each bomb costs 10 coins, and buying stops at 150 bombs.
		if(bombleft<150 && jinqian>=10){
			bombleft++;
			jinqian-=10;
		}
	}
	public  UIPanel b1;
	public UILabel scorestext;
	public UILabel combotext;
	public UILabel hitratetext;
	public UILabel killedzombietext;
	public UILabel headshottext;
	public UILabel deathwavetext;
	public UILabel pausemoney;
	public GameObject pause1;
	private void pause(){
		PlayerHealth.hitEffectTime=0.0f;
		Time.timeScale=0;
		DragCross.pause=true;
		scorestext.text=""+fenshu;
		combotext.text=""+Mathf.Max(ZombieManager.maxcombos,combos);
		if(useedzidan==0){
		hitratetext.text="0%";
		}else{
		// Truncated percentage, e.g. 7 hits from 9 shots gives 77.7 and shows "77%".
		hitratetext.text=""+(int)((float)mingzhong/useedzidan*100)+"%";
		}
		killedzombietext.text=""+ZombieManager.killed;
		headshottext.text=""+ZombieManager.hdnum;
		deathwavetext.text=""+(ZombieManager.i+1);
		pausemoney.text=""+jinqian;
		PlayerPrefs.SetInt("jinqian",jinqian);
		PlayerPrefs.SetInt("bomb",bombleft);
		pause1.gameObject.SetActive(true);
		b1.gameObject.SetActive(false);
		Adunion4Unity.Instance.showInterstitialAd("gamepause");
	}	
}

/*
 * Runs one weapon in several modes: single and spread shots through the fire coroutine, continuous
 * fire in Update while autofire and secondfire are set, grenade throws with automatic purchase,
 * timed reloads, and the row of ammo icons. Ammo is counted twice, in the shared playerstate
 * fields and in this gun's ammoleft, which also indexes the bulletui icons, and every shot lowers
 * both. changegun must run before the first shot, because it sizes the icon arrays and builds the
 * icons.
 */
using UnityEngine;
using System.Collections;

public class gunfire : MonoBehaviour {
	public string gunAnimname="Fire";
	public  AudioClip gfiresound;
	public AudioClip reloadsound;
	public AudioClip buttonclick;
	private Animation gunAnim;

	public bool  canfire =true;
	private bool 	canbomb=true;
	
	private float lastshot;
	/// <summary>
	/// Minimum seconds between shots. It is also the coroutine's cooldown and the base for the
	/// spark's lifetime.
	/// </summary>
	public float firedelay = 0.3f;
	
	public UISlider progressbar;
	public GameObject firecross;
	public UITexture smallcross;
	public UISprite reloadrotate;
	
	public UILabel nomoney;
	public UILabel ammotext;
	public GameObject onebullet;
	public GameObject danjia;
	public GameObject bulletke;
	GameObject[] bulletui;
	GameObject[] danke;
	
	public float reloadtime;
	public int damage;
	public Camera weaponCam;
	
	
	public GameObject tracer;
	
	public GameObject particle_concrete;
	public GameObject particle_wood;
	public GameObject particle_blood;
	 /// <summary>
	 /// Reused message payload: leg hits fill two slots, and other hits fill all three.
	 /// </summary>
	 object[] Arr= new object[3];
	
	public GameObject player;

	
	public GameObject cube;
	 Vector3 v3;
	public Rigidbody projectile;
	public  Transform launchPos;

	
	public int ammo;
	private int ammoleft;
	public int penetrateVal;
	public  int spraynum;
	public  bool spraygun=false;
	public  bool autofire=false;
	public  bool secondfire=false;
	
	public bool isloading=false;
	
	private float t;
	private float actualSpread = 3.5f;
	
	public bool first=false;
	
	public Vector2 fcross;
	
	
	/// <summary>
	/// Set by FireOneBullet when a shot counts as a hit. A shot that leaves it false shows a miss.
	/// </summary>
	private bool isComboShot = false;
	public UITexture spark;
	
	
	
	
	void Start () {
		gunAnim= gameObject.GetComponentInChildren< Animation>();
		spark.gameObject.SetActiveRecursively(false);
	}
	
	void Update () 
	{
	 if(autofire&&secondfire)
			
	 {
		 
		// Automatic fire waits firedelay after the last shot. With no rounds left and no reload
		// under way, it starts a reload.
		if(Time.time-t>firedelay)
		{
			if(playerstate.ammoleft==0&&!isloading)
				StartCoroutine("reload");
			
			// canfire drops to false when the round about to go is the last one. So with one left
			// the gun fires once more, then stays silent until reload sets canfire again.
			if(canfire)
			{
				if(playerstate.ammoleft>1)
					canfire=true;
				else 
					canfire=false;
			
				
			gunAnim.Stop();
			// The crosshair's local position is measured from the screen centre. On a 1024x768
			// screen, a crosshair at (100, -50) aims at pixel (612, 334).
			fcross=new Vector2(firecross.transform.localPosition.x+Screen.width/2,
						  firecross.transform.localPosition.y+Screen.height/2);
			
			isComboShot=false;
			FireOneBullet(fcross);
			if(!isComboShot)
				ZombieManager.self.ShowMiss();
			
			sparkappear();
			playerstate.ammoleft--;
			ammoleft--;
			
			
			gunAnim.wrapMode=WrapMode.ClampForever;
			gunAnim[gunAnimname].speed=2.500f;
			gunAnim.CrossFade("Fire");	
	
			
			
			// ammoleft was just lowered, so it now indexes the icon of the round that was fired:
			// going from 5 to 4 removes bulletui[4].
			Destroy(bulletui[ammoleft]);
			BroadcastMessage("MuzzleFlash1",SendMessageOptions.DontRequireReceiver);
			
			t=Time.time;
			
			}
		}
	 }	
		
		
	}
	
	void sparkhide()
	{
		spark.gameObject.SetActiveRecursively(false);
	}
	
	void sparkappear()
	{
		spark.gameObject.SetActiveRecursively(true);
		// Tilts the spark by a random whole angle from -50 to 49 degrees. It is hidden after 60%
		// of firedelay, which is 0.18 s at the default 0.3.
		spark.transform.Rotate(new Vector3(0,0,Random.Range(-50,50)));
		Invoke("sparkhide",firedelay*0.6f);
	}
	
	IEnumerator  fire () {
		// Only guns without autofire shoot here. canfire stays false for the whole cooldown, so
		// calls made during it do nothing.
		if(!autofire){
		if(spraygun)
		{
			
			if(canfire)
			{
				
				if(ammoleft>0)
				{
				canfire=false;
			
				isComboShot=false;
				
			
				
				// Each pellet is shifted from the crosshair by a random whole number of pixels,
				// -25..24 across and -20..19 up. The whole spread still uses one round.
				for(int i=0;i<spraynum;i++)
				{
					fcross=new Vector2(firecross.transform.localPosition.x
									   +Screen.width/2+Random.Range(-25,25),
									firecross.transform.localPosition.y+Screen.height/2
									   +Random.Range(-20,20));
			
					FireOneBullet(fcross);
					
				}
									   
				
				if(!isComboShot)
					ZombieManager.self.ShowMiss();
				
				playerstate.ammoleft--;
				ammoleft--;
			
				gunAnim.Stop();
				gunAnim.wrapMode=WrapMode.Once;
				gunAnim .Play("Fire");
				
				BroadcastMessage("MuzzleFlash1",SendMessageOptions.DontRequireReceiver);
				Destroy(bulletui[ammoleft]);
				
				
				sparkappear();
				yield return new WaitForSeconds(firedelay);
				if(playerstate.ammoleft>0)
					canfire =true;
				
				if(playerstate.ammoleft==0)
					StartCoroutine("reload");
				
				}else
					 StartCoroutine("reload");
				
				
				
			}
			
		}
		else
		{
			if(canfire)
			{
				if(ammoleft>0)
				{
				canfire =false;
				
				isComboShot=false;
				fcross=new Vector2(firecross.transform.localPosition.x+Screen.width/2,
						  firecross.transform.localPosition.y+Screen.height/2);
				FireOneBullet(fcross);
				if(!isComboShot)
					ZombieManager.self.ShowMiss();
				playerstate.ammoleft--;
				ammoleft--;
				
				gunAnim.Stop();
					gunAnim.wrapMode=WrapMode.Once;
					gunAnim .Play("Fire");
				
				BroadcastMessage("MuzzleFlash1",SendMessageOptions.DontRequireReceiver);
				Destroy(bulletui[ammoleft]);
				
				sparkappear();
				yield return new WaitForSeconds(firedelay);
		
				gunAnim.Stop();
				if(playerstate.ammoleft>0){
					canfire =true;}
				else
					StartCoroutine("reload");	
					
				}
				else
					StartCoroutine("reload");
				
			}
			
		}
	 }
		
	}
	
	IEnumerator  bomb () {
		// The 0.5 s lock blocks a second throw during that time.
		if(canbomb & playerstate.bombleft>0)
		{
			canbomb=false;
			FireBomb();

			yield return new WaitForSeconds(0.5f);
				canbomb=true;
		}
		// Checked after the wait, so throwing the last grenade with 10 or more money buys a
		// replacement straight away. With less money, the label shows $0 and the click sounds
		// instead.
		if(playerstate.bombleft<=0)
		{
		   if(playerstate.jinqian>=10)
		   {
			 playerstate.jinqian-=10;
			 playerstate.bombleft++;
			 nomoney.text="-$10";
			 nomoney.gameObject.SetActiveRecursively(true);
			
			 // A new TweenPosition is added on every purchase. It slides the label up 50 units and
			 // sends hideself to the label object when it finishes.
			 TweenPosition tp=nomoney.gameObject.AddComponent<TweenPosition>();
			 tp.eventReceiver=nomoney.gameObject;
			 tp.callWhenFinished ="hideself";
			 tp.from = new Vector3(-153.7305f,301.83f,0);
			 tp.to = new Vector3(-153.7305f,351.83f,0);
			 nomoney.alpha=1;
			
			 
		   }
		   else
		   {
			   
			 nomoney.text="$0";
			 audio.clip =buttonclick;
			 audio.Play();
			 nomoney.gameObject.SetActiveRecursively(true);
			
			 TweenPosition tp=nomoney.gameObject.AddComponent<TweenPosition>();
			 tp.eventReceiver=nomoney.gameObject;
     		 tp.callWhenFinished ="hideself";
			 tp.from = new Vector3(-153.7305f,301.83f,0);
			 tp.to = new Vector3(-153.7305f,351.83f,0);
			 
			 nomoney.alpha=1;
		   }
			
		}
		
	}
	
	
	
	/// <summary>
	/// Only runs when the magazine is not full. The Reload clip's speed is set so that it lasts
	/// reloadtime.
	/// </summary>
	IEnumerator reload()
	{
		if(playerstate.ammoleft<playerstate.ammo)
		{
			canfire =false;
			isloading = true;
			// For example, a 2 s Reload clip with a reloadtime of 1 plays at speed 2.
			gunAnim ["Reload"].speed = gunAnim ["Reload"].length/reloadtime;
			gunAnim.CrossFade("Reload");
			audio.clip=reloadsound;
			audio.Play();
			smallcross.gameObject.SetActiveRecursively(false);
			reloadrotate.gameObject.SetActiveRecursively(true);
			yield return new WaitForSeconds (reloadtime);
			reloadrotate.gameObject.SetActiveRecursively(false);
			smallcross.gameObject.SetActiveRecursively(true);
			// Both counts are refilled before the icons are rebuilt. deletebullet, which counts
			// from playerstate.ammoleft, therefore clears every slot before bullet draws full
			// rows.
			playerstate.ammoleft =ammo;
			ammoleft=ammo;
			deletebullet();
			deletedanke();
			bullet();
			isloading=false;
			canfire =true;
			StopCoroutine("reload");
			
			
		}
	}
	
	
	void FireOneBullet (Vector2 fc) 
	{
		// Counts the shot, then casts one ray through screen point fc for up to 100 units,
		// skipping layers 2 and 9 (mask ~(4 + 512)). Hits are handled nearest first.
		playerstate.useedzidan++;
		audio.PlayOneShot(gfiresound,1);
		    bool canhit=true;	
			int iterations = penetrateVal;
		
		
		int Won = 1 << 2; 
		 int Won2 = 1 << 9; 
	 	int combined = Won +Won2; 
		combined = ~combined; 
			
			Ray ray = weaponCam.ScreenPointToRay(fc);		
			
			RaycastHit[] hits = Physics.RaycastAll (ray,  100f, combined);
			// Nearest hit first.
			System.Array.Sort(hits, Comparison);
			
			if (hits.Length==0)
				return;
			
			  for(int i=0; i<hits.Length; i++)  
          {  
			// Penetration budget: a hit whose BulletPenetration value fits in what is left is paid
			// for, and the ray carries on. A hit with no such component, or one that costs too
			// much, is still handled, but no later hit is. With penetrateVal 3 and two hits of
			// value 2, the first leaves 1 and the second is handled and stops the bullet.
			BulletPenetration bp=hits[i].transform.GetComponent<BulletPenetration>();
			
			if(canhit)
			{
				if(bp == null)
					canhit = false;
				else if(iterations < bp.penetrateValue)
					canhit = false;
				else
					iterations -= bp.penetrateValue;
				
				
			  	// Head, leg and floor hits always end the bullet, whatever budget is left.
			  	if(hits[i].collider.tag=="head"){
					// A head that is already dead, or not active, still counts as a hit but is not
					// killed again.
					if(!hits[i].collider.gameObject.GetComponent<headshot>().isdead&&hits[i].collider.gameObject.GetComponent<headshot>().isActive)
					{
					hits[i].collider.gameObject.GetComponent<headshot>().isdead=true;
					hits[i].collider.gameObject.SetActiveRecursively(false);
					hits[i].collider.SendMessageUpwards("HeadShotDead",hits[i].point,SendMessageOptions.DontRequireReceiver);
					}
					
					isComboShot=true;
					playerstate.mingzhong++;
		              break;
				}		
			  else	if(hits[i].collider.tag=="leg")
				{
						// Leg hits send a fixed 10, not damage.
						Arr[0]=10;	
				        	Arr[1]=hits[i].point;
						hits[i].collider.SendMessageUpwards("LegShot", Arr, SendMessageOptions.DontRequireReceiver);		 
						isComboShot=true;
						playerstate.mingzhong++;
						break;
				}			  
			  else if(hits[i].collider.name=="Floor")
			  {
				   Instantiate(particle_concrete,hits[i].point,
						 particle_concrete.transform.rotation);
				   break;
			  }
			  else
			  {
				  
				  // Every other collider gets damage and Interact, but only the Enemy and PickUp
				  // tags count as hits.
				  Arr[0]=damage;	
				  Arr[1]=true;
				  Arr[2]=hits[i].point;
				 
				      hits[i].collider.SendMessage("ApplyDamage",Arr , SendMessageOptions.DontRequireReceiver);
				     hits[i].collider.SendMessage("Interact", SendMessageOptions.DontRequireReceiver);
					if(hits[i].collider.tag=="Enemy"||hits[i].collider.tag=="PickUp")
					{
						isComboShot=true;
						playerstate.mingzhong++;
					}
			  }	
			 }
          }  		
		
	}
	
	
	void FireBomb(){
		if(playerstate.bombleft>0)
		{		
			// The rotation comes from a randomly spread direction, while the velocity follows the
			// crosshair ray from the main camera, lifted 0.1 on y and scaled by 50.
			Vector3 dir = SprayDirection();
        	Quaternion rot = Quaternion.LookRotation(dir);
		
		int Won = 1 << 2; 
		 int Won2 = 1 << 9; 
		int combined = Won | Won2; 
		combined = ~combined; 
					
			Ray ray = Camera.main.ScreenPointToRay(new Vector2(firecross.transform.localPosition.x+Screen.width/2,
						 firecross.transform.localPosition.y+Screen.height/2));
		
			Rigidbody	instance=Instantiate (projectile, launchPos.position, rot) as Rigidbody;
			
			instance.transform.localScale =new Vector3(1.5f,1.5f,1.5f);
			instance.velocity = new Vector3(ray.direction.x,ray.direction.y+0.1f,ray.direction.z)*50;
        	// The grenade ignores collisions with the player's and the cube's colliders.
        	Physics.IgnoreCollision(instance.collider,player.transform.collider);
			Physics.IgnoreCollision(instance.collider,cube.transform.collider);
			playerstate.bombleft--;
		}
	}
	
	Vector3 SprayDirection()
	{
		// Each offset is uniform in -3.5..3.5 on the camera's local x and y, against a depth of 1.
		// The result is not normalized, and LookRotation uses only its direction.
		float randomAngle=(1.0f-2.0f*(Random.value))*actualSpread;
		float randomAngle2=(1.0f-2.0f*(Random.value))*actualSpread;
		float depth=1;
		return weaponCam.transform.TransformDirection(new Vector3 (randomAngle,randomAngle2,depth));
	}
	
	void OnGUI() {
	}


/// <summary>
/// Orders hits by distance, nearest first.
/// </summary>
int Comparison(RaycastHit x, RaycastHit y){ 
    return x.distance.CompareTo(y.distance); 
} 
	
	/// <summary>
	/// Sets the flag that Update needs, together with autofire, for continuous fire.
	/// </summary>
	void secondfireon(){
		
		secondfire=true;
	}
	void secondfireoff(){
		
		secondfire=false;
	}
	
	
	/// <summary>
	/// Lays out ammo frame icons first, then ammoleft bullet icons on top of them, under the
	/// top-left UI anchor. Icons sit 6 units apart from x 76, so slot 3 is at 94. Both arrays must
	/// already hold ammo slots.
	/// </summary>
	void  bullet () {
		for (int i = 0; i<ammo; i++) {
			danke[i]=NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Panelmain/anchortopleft"), bulletke);
			danke[i].transform.localScale =new Vector3(6,26,0);
			danke[i].transform.localPosition=new Vector3(76+i*6,-33.35823f,0);
					
		}
		
	for (int i = 0; i<ammoleft; i++) {

				bulletui[i]=NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Panelmain/anchortopleft"), onebullet);
				bulletui[i].transform.localScale =new Vector3(4,23,0);
				bulletui[i].transform.localPosition=new Vector3(76+i*6,-33.35823f,0);
		    }
		
		
		
	}
	
	void deletebullet()
	{
		// Counts from the shared playerstate.ammoleft, not from this gun's own ammoleft.
		for (int i = 0; i<playerstate.ammoleft	; i++) {
			Destroy(bulletui[i]);
		}
	}
	
	void deletedanke()
	{
		for (int i = 0; i<	playerstate.ammo; i++) {
			Destroy(danke[i]);
		}
	}
	
	
	
	
		/// <summary>
		/// first fills the magazine on the first switch to this gun, and later switches keep what
		/// was left. The shared counts then take this gun's values, and the backing grows 6 units
		/// per round: ammo 10 gives a width of 147 and a label x of 109.
		/// </summary>
		void changegun() {
			if(first)
				ammoleft =ammo;
			playerstate.ammo=ammo;
			playerstate.ammoleft=ammoleft;
			danjia.transform.localScale=new Vector3(87+6*ammo,53,1);
			
			ammotext.transform.localPosition=new Vector3(79+ammo*3,-65f,0);
			bulletui=new GameObject[ammo];
			danke=new GameObject[ammo];
			first=false;
			bullet();
	
		}
}

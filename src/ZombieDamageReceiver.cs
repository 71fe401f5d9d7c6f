/*
 * Tracks a zombie's hit points and turns hits into a short stagger, a crawl, a headshot kill or a
 * normal death. ApplyDamage takes off damage and spawns blood. While the zombie lives it starts
 * DoHurt; once hit points reach zero it calls SetDead, as HeadShotDead does at once. SetDead
 * updates the combo and remaining-zombie counters, then calls Detonate. Detonate stops movement
 * and attack, plays a death clip, adds score and schedules blood and DestroyObject. DestroyObject
 * removes the zombie from its mode's list, may drop a pickup and destroys the object; isDead makes
 * later hits and headshots do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZombieDamageReceiver : MonoBehaviour {
	
	public float hitPoints = 100f;
	
	public int leghealth=8;
	
	private BoxCollider[] headCollider;//头部
	private Animation zombieAnim;
	/// <summary>
	/// Starting hit points copied in Start, so Update can show the remaining fraction; e.g. 100 at
	/// start and 40 left gives a slider value of 0.4.
	/// </summary>
	private float xueliang;
	private Transform deathEffect;
	


	public bool isDead;  
	public AudioClip deathSound;
	public AudioClip headshotsound;

	private Rigidbody deadReplacement;
	private bool useHitEffect = true;
	[HideInInspector]
	private GameObject playerObject;
	public bool isActive=true;
	public GameObject headshotted;
	public GameObject particles;//打中身体的血
	public GameObject deadparticles;//死亡时的血
	public GameObject headparticles;//爆头时的血
	
	public UISlider healthbar;
	public UITexture firecross;
	
	public UILabel addscores;
	
	public bool islittlezombie=false;
	public bool iscrawling=false;
	public GameObject myHead;
	public string deadname;
	
	
	public GameObject[] pickups=new GameObject[3];
	
	private int bacsicScore=10;
	
	
	public ZombieState myState;

	
	
	void Start(){
	isDead=false;
	xueliang=hitPoints;
	
	zombieAnim=gameObject.GetComponentInChildren<Animation>();
	}
 
	void Update (){
	if(!healthbar){//血条不存在
		return;
		}
	healthbar.sliderValue=hitPoints/xueliang;
	
	}
	
	/// <summary>
	/// Arr holds the damage as an int at index 0, a bool at index 1 and either a Vector3 hit point
	/// or null at index 2; other types make the casts throw.
	/// </summary>
	void ApplyDamage( object [] Arr){
		
		//stop if already dead
		if(!isActive||isDead || hitPoints <= 0){
			return;
		}

		if ((bool)Arr[1]) {
			if (!playerObject) {
				// The Player-tagged object is looked up only while nothing is cached, so the scene
				// search runs at most once per success.
				playerObject = GameObject.FindWithTag("Player");
			}
			if(useHitEffect){
				
			}
		}
		int damage=(int)Arr[0];
		// Hit points can go below zero; the guard above then ignores every later hit.
		hitPoints -= damage;
		
		//dead
		if (hitPoints <= 0) {
			
			// A body kill scores 10 per combo, while HeadShotDead sets 20 before its own SetDead.
			bacsicScore=10;
			
			gameObject.BroadcastMessage("changedead");//制杀手雷
			
			SetDead();
		}else{
			
		// Objects with these two names take damage without the hurt stagger.
		if(gameObject.name!="Zombie4(Clone)"&&gameObject.name!="Zombie6(Clone)"){//boss and lan
		
			StartCoroutine(DoHurt());
		
		}
		}
		//damge indicator
		if(Arr[2]!=null){
		Vector3 hitp=(Vector3)Arr[2];
		// Three blood particles appear at the hit point on every hit, including the killing one.
		for(int a=0;a<3;a++){//三个血
		Instantiate(particles,hitp,Random.rotation);
		}
		}
		
	}


	/// <summary>
	/// Stops movement for half a second while playing "hitted", or "idle" if there is no such clip.
	/// It then resumes walking and slows footStep by 0.5, clamped to 1..5; e.g. 3 becomes 2.5, and
	/// 1.2 becomes 1. The state is checked again after the wait because the zombie may have died or
	/// started crawling meanwhile.
	/// </summary>
	IEnumerator DoHurt(){//普通的受伤僵尸
			//受伤
		if(!iscrawling && !isDead && gameObject.name!="Zombie4(Clone)"){
			
		 if(zombieAnim.GetClip("hitted")){
			zombieAnim.CrossFade("hitted");
		    }else{
			zombieAnim.CrossFade("idle");
		    }
			
			
		 if(gameObject.GetComponent<ZombieMovement>()){//停顿
			gameObject.GetComponent<ZombieMovement>().move=false;
			gameObject.GetComponent<ZombieMovement>().isActive=false;
			}
		
			yield return new WaitForSeconds(.5f);
		 if(!iscrawling && !isDead){
		 if(gameObject.GetComponent<ZombieMovement>()){//重新移动
		    	gameObject.GetComponent<ZombieMovement>().move=true;
				gameObject.GetComponent<ZombieMovement>().isActive=true;
				gameObject.GetComponent<ZombieMovement>().footStep=Mathf.Clamp(gameObject.GetComponent<ZombieMovement>().footStep-0.5f,1f,5f);
				
				zombieAnim.CrossFade("walk");
			}
		 }
		}
	
	}
	/// <summary>
	/// Kills at once whatever the hit points are, and counts a headshot.
	/// </summary>
	void HeadShotDead(Vector3 hitp){//爆头
	if(!isActive){
	return;
	}
	if(!isDead){
		Instantiate(headparticles,hitp,headparticles.transform.rotation);
		ParticleSystem effect = gameObject.GetComponentInChildren<ParticleSystem>();
		if(effect==null)
		Debug.Log("fuck");
		else
		effect.Play();
		
		
		// AddChild returns the new "headshotted(Clone)", so an earlier one still on screen is left as it is.
		GameObject banner=NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Panelmain"),headshotted);
		
		
		banner.transform.localScale=new Vector3(100.0f,100f,0);
		banner.transform.localPosition=new Vector2(0f,190.0f);
		
		
		ZombieManager.hdnum++;
		bacsicScore=20;
		if(headshotsound){//爆头音效
				audio.clip=headshotsound;
				audio.volume=1.0f;
				audio.pitch=1.0f;
				audio.Play();
				}
		
		SetDead();
		}
	
	}
	//打碎了脚
	IEnumerator LegShot(object [] Arr){
	
	 // Setting iscrawling first lets this run only once per zombie. After the 1.1 s fall, a living
	 // zombie crawls with footStep 2.5, one more unit of attackdis and a lowered controller
	 // centre.
	 if(!iscrawling && !isDead && isActive){
		
		iscrawling=true;
		
		zombieAnim.CrossFade("fall");

		deadname="falldead";
		
		
		//停止移动
		gameObject.GetComponent<ZombieMovement>().move=false;
		gameObject.GetComponent<ZombieMovement>().isActive=false;
		
		yield return new WaitForSeconds(1.1f);
		
		
		if(!isDead){
		//开始移动
		gameObject.GetComponent<ZombieMovement>().move=true;
		gameObject.GetComponent<ZombieMovement>().isActive=true;
		gameObject.GetComponent<ZombieMovement>().footStep=2.5f;
		gameObject.GetComponent<ZombieMovement>().attackdis++;
		zombieAnim.Stop();
		zombieAnim.CrossFade("crawl");
		gameObject.GetComponent<CharacterController>().center=new Vector3(0.1f,-1.2f,0.8f);
		}
		}
	}

//死亡
	void SetDead(){
	if(!islittlezombie){
		// Combos rise before Detonate, so the score already uses the new combo. Ordinary zombies
		// lower the counter of the current mode. SceneEnd is sent only when SceneManager's count
		// reaches zero in DeathMode or SceondMode. The other branch lowers bigboss.zombie instead.
		playerstate.combos++;
		isDead=true;
		if(SceneManager.currentMode==Scenemode.EndlessMode){
			ZombieManager.ZombieNum--;
		}else{
			SceneManager.ZombieNum--;//剩余僵尸数量
		}
		if(SceneManager.ZombieNum==0){//无限也会相当的
			if(SceneManager.currentMode==Scenemode.DeathMode||SceneManager.currentMode==Scenemode.SceondMode)
			//这里生命周期
			GameObject.Find("SceneManager").SendMessage("SceneEnd",SendMessageOptions.DontRequireReceiver);
		}
		Detonate();
		
		ZombieManager.self.showcombos();
		}else{//大boss
		playerstate.combos++;
		isDead=true;
		if(gameObject.GetComponentInChildren<headshot>())
		gameObject.GetComponentInChildren<headshot>().isdead=true;
		
		bigboss.zombie--;
		
		Detonate();
		
		ZombieManager.self.showcombos();
		
		}
	}
	
	//死亡
	void Detonate() {
		
		//disable enemy and collider
		if(gameObject.GetComponent<ZombieMovement>()){
			gameObject.GetComponent<ZombieMovement>().isActive=false;
			gameObject.GetComponent<ZombieMovement>().enabled=false;
		}
		if(gameObject.GetComponent<ZombieAttack>()){
			gameObject.GetComponent<ZombieAttack>().isActive=false;
			gameObject.GetComponent<ZombieAttack>().enabled=false;
		}
		if(gameObject.GetComponent<CharacterController>()){
			gameObject.GetComponent<CharacterController>().enabled=false;
		}
		
		if(gameObject.name=="Zombie6(Clone)"){//boss
			gameObject.GetComponent<bigboss>().enabled=false;
		}
		
		
		// Raises the body by 0.3 units before the death clip plays.
		float y=gameObject.transform.position.y;
		y+=0.3f;

		gameObject.transform.position=new Vector3(gameObject.transform.position.x,y,gameObject.transform.position.z);
		
		
		//播放僵尸死亡动画
		
		if(iscrawling){
			deadname="falldead";
		}else{
			deadname="dead";
		}
		zombieAnim.Stop();
		//播放死亡动画
		int pick=Random.Range(0,2);
		if(pick==0){
		zombieAnim.CrossFade(deadname);
		}else{//寻找是否存在 dead2
		 if(zombieAnim.GetClip("dead2")){
			zombieAnim.CrossFade("dead2");
		 }else{
			zombieAnim.CrossFade(deadname);
		 }
		}
		
		
		// Adds the base score times the combo count; e.g. a headshot at combo 3 adds 20 × 3 = 60.
		playerstate.fenshu+=bacsicScore*playerstate.combos;
		
		
		addscores.text="+"+bacsicScore*playerstate.combos;
		addscores.gameObject.SetActiveRecursively(true);
		
		// Each death replaces the label's TweenPosition, and "hideself" is called on the label when
		// it finishes.
		Destroy(addscores.GetComponent<TweenPosition>());
		TweenPosition tween=addscores.gameObject.AddComponent<TweenPosition>();
		tween.eventReceiver=addscores.gameObject;
		tween.callWhenFinished="hideself";
		
		tween.from=new Vector3(-315.6495f,-74.66723f,0);
		tween.to=new Vector3(-315.6495f,-24.667229f,0);
		
		addscores.alpha=1;

		// With a death sound, blood comes at 2.5 s and removal at 3 s; without one, at 1.5 s and 2
		// s.
		if(deathSound){
			audio.clip=deathSound;
			audio.volume=1.0f;
			audio.Play();
			Invoke("blood",2.5f);
			Invoke("DestroyObject",3f);	
			}else{//更改死亡效果
			Invoke("blood",1.5f);
			Invoke("DestroyObject",2f);	
			}
		
	}
	
	void DestroyObject(){
		// Runs from the Invoke in Detonate, after the death clip.
		ZombieManager.killed++;
		GeneratePickup();
		if(SceneManager.currentMode==Scenemode.EndlessMode){
			ZombieManager.zombieArray.Remove(gameObject);
		}
		else{
			SceneManager.zombieList.Remove(gameObject);//从僵尸集合删除
		}
		Destroy(gameObject);
	}
	
	
	void GeneratePickup(){

		// Pickups spawn at height -1, or at 15.85238 when SceneManager.erlou is set.
		float pickupDropHeight=-1f;
		if(SceneManager.erlou){
		pickupDropHeight+=16.85238f;
		}

		if(pickups.Length > 0){

			//give the player an item
			int dropChance=Random.Range(0,100);//掉落率
			// A 10% chance of a drop; index 0–1 picks slot 0, 2–3 picks slot 1 and 4–9 picks slot
			// 2, giving 20/20/60.
			if(dropChance<10){
			int index=Random.Range(0,10);//20% 20% 60%
			if(index<2){index=0;}
			else if(index<4){index=1;}
			else{index=2;}
			
			GameObject pickup=(GameObject)Instantiate(pickups[index],new Vector3(transform.position.x,pickupDropHeight,transform.position.z),Quaternion.identity);
			pickup.SetActive(true);
		  }
		}
	}
	
	void OnGUI(){
	 
	}
	
	
	void blood(){//死亡的血
		// Dead-body blood goes under the Bip001 child if it is found, otherwise under the object
		// itself, always at height -2.
		if(transform.FindChild("zombie/Bip001")){
                        Vector3 playerPos = transform.FindChild("zombie/Bip001").transform.position;
		            	Instantiate(deadparticles,new Vector3(playerPos.x,-2,playerPos.z),deadparticles.transform.rotation);
		        }
			else{
				Instantiate(deadparticles,new Vector3(transform.position.x,-2,transform.position.z),deadparticles.transform.rotation);
				}
	}
}

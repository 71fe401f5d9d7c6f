/*
 * Runs a wave-based zombie spawner for a scene and also drives its looping music, fading HUD
 * labels and game-over summary. Every frame, Update picks the music clip and fades labels. Every
 * tenth frame, in game mode 2 or endless mode, it checks spawn timing for wave index i and calls a
 * spawn method; that method leaves the new object in newZombie and finishes through tongyong,
 * after which Update records it in zombieArray and bumps the counters. When a wave's total has
 * spawned and ZombieNum reads zero, wavend advances i and shortens the spawn interval. Start
 * resets the static state shared with other classes, reset() reruns it, and gameover freezes play
 * and saves top-three records through paihangbang.
 */
using UnityEngine;
using System.Collections;

public class ZombieManager : MonoBehaviour
{
	public UILabel lablemiss;
	public UILabel lablecombos;
	
	public UILabel wave;		
	public UILabel fenshuzhi;	
	public UILabel headshots;	
	public UILabel shadishu;	
	public UILabel combos;	
	public UILabel wavetext;
	public UILabel usedbomb;
	public UILabel addbomb;
	public UILabel addmoney;
	public UILabel addscores;
	public UILabel addhealth;
	public UILabel nomoney;
	public UILabel govermoney;
	/// <summary>
	/// Five lane spawn points; the spawn methods index them with direction-1 for a direction of
	/// 1..5 and pair each with the scene object named "line"+direction, so direction 3 uses
	/// zombiepoint[2] and "line3".
	/// </summary>
	public Transform[] zombiepoint = new Transform[5];
	/// <summary>
	/// Three spawn points used only by knife, which picks one with Random.Range(1,4) and subtracts
	/// one.
	/// </summary>
	public Transform[] nursepoint = new Transform[3];
	public Transform target;

	public UISprite combobg;
	public UIPanel b1;

	public static ZombieManager self;
	
	/// <summary>
	/// Zombie1 to Zombie3 are picked at random by putong, run and crawl; Zombie4 is spawned by
	/// smallboss, Zombie5 by knife and Zombie6 by bigboss.
	/// </summary>
	public GameObject Zombie1;
	public GameObject Zombie2;
	public GameObject Zombie3;
	public GameObject Zombie4;//Boss							
	public GameObject Zombie5;//Nures
	public GameObject Zombie6;//Dboss
	
	public GameObject panelgameover;
	
	public GameObject bigwave;
	public GameObject combo;

	/// <summary>
	/// Spawn total for every wave index above 4; it starts at 18 in Start and wavend adds 3 once i
	/// passes 5.
	/// </summary>
	public int wave6;
	/// <summary>
	/// Live-zombie count incremented here on each spawn; spawning is allowed while it is &lt;=
	/// maxZombieNum, so with maxZombieNum 5 up to six can be out at once.
	/// </summary>
	public static int ZombieNum;	
	/// <summary>
	/// Zero-based wave index; the banner and the game-over label show i+1, while the saved wave
	/// records store i itself.
	/// </summary>
	public static int i = 0;						
	public static int killed = 0;						
	public static int hdnum = 0;						
	public static int hitrate=0;
	public static int maxcombos = 0;
	
	public static bool playerdead=false;
	private float preTime;
	/// <summary>
	/// Zombies spawned so far in the current wave, compared against waves[i] or wave6 and cleared
	/// by wavend.
	/// </summary>
	private float totalZombieNum = 0;									
	/// <summary>
	/// Minimum seconds between spawns: 5 at start, 0.5 less after each wave, floored at 1, so it
	/// reaches 1 from the ninth wave on.
	/// </summary>
	private static float generateStep = 5.0f;		
	private static ArrayList zombie;//ArrayList of zombie
	private static int maxZombieNum;			
	public static ArrayList zombieArray;

	/// <summary>
	/// Spawn totals for wave indices 0 to 4; Update reads this array only while i &lt;= 4.
	/// </summary>
	public static int[] waves = { 6, 7, 8, 9, 15}; 
	public static Scenemode currentmode;

	private Vector3 zombieForward;
	private GameObject newZombie;
	
	/// <summary>
	/// Per-wave counts of each spawn kind, checked against the caps in the branches of Update and
	/// zeroed by wavend; smallbossnum is the spawn count at which a small boss appears in waves
	/// beyond index 4.
	/// </summary>
	private int putongnum=0;
	private int runnum=0;
	private int knifenum=0;
	private int putongmax;
	private int runmax;
	private int knifemax;
	private int smallbossnum;

	
	public AudioClip lou1;
	public AudioClip lou2;
	public AudioClip shiwai;
	/// <summary>
	/// Unity calls this once, and reset() calls it again, so it restores the static counters, the
	/// wave index and the spawn interval as well as hiding the pop-up labels.
	/// </summary>
	void Start () {
		runmax = 6;
		knifemax = 4;
		putongmax = 6;
		smallbossnum = 6;
		maxcombos = 0;
		hdnum =0 ;
		playerdead=false;
		generateStep = 5.0f;

		self = this;
		Application.targetFrameRate = 60;
		// showwaves below moves preTime two seconds further ahead, so the first spawn comes no
		// sooner than about 5 + 2 = 7 seconds after Start.
		preTime = Time.time;
		zombieArray = new ArrayList();
		killed=0;
		ZombieNum=0;
		totalZombieNum=0;
		maxZombieNum = 5;
		i=0;
		wave6 = 18;
		if(SceneManager.gamemode == 2||SceneManager.currentMode==Scenemode.EndlessMode){
			showwaves(i+1);
		}
		// Scheduled even when no banner was shown; hidewaves then only deactivates the banner and
		// clears its text.
		Invoke("hidewaves", 2.0f);
		lablemiss.alpha = 0;
		lablecombos.alpha = 0;
		addbomb.alpha=0;
		addmoney.alpha = 0;
		addscores.alpha = 0;
		addhealth.alpha = 0;
	
		
	}
	
	void Update() {
		if(SceneManager.erlou){
			// Comparing the clip name keeps the upstairs and endless loops from being reassigned
			// every frame; the last branch reassigns lou1 each frame but starts it only if nothing
			// is playing.
			if(audio.clip.name!="2lou"){
			audio.clip = lou2;
			audio.loop=true;
			if(!audio.isPlaying)
				audio.Play();
        	}		
		}else if(SceneManager.currentMode==Scenemode.EndlessMode){
			if(audio.clip.name!="shiwai"){
				audio.clip = shiwai;
				audio.loop=true;
				if(!audio.isPlaying)
					audio.Play();
			}
		} else{
			audio.clip = lou1;
			audio.loop=true;
			if(!audio.isPlaying)
				audio.Play();			
		}	
		
		
		// Each pop-up loses 0.01 alpha per frame, so with the 60 fps target set in Start a label
		// shown at alpha 1 fades out in about 100 frames, roughly 1.7 seconds.
		if (lablemiss.alpha > 0)
		{
			fadealpham();
		}
		if (lablecombos.alpha > 0)
		{
			fadealphac();
		}
		if(addbomb.alpha>0)
		{
			addbomb.alpha-= 0.01f;	
		}	
		if(addmoney.alpha>0)
		{
			addmoney.alpha-= 0.01f;	
		}	
		if(addscores.alpha>0)
		{
			addscores.alpha-= 0.01f;	
		}	
		if(addhealth.alpha>0)
		{
			addhealth.alpha-= 0.01f;	
		}	
		if(nomoney.alpha>0)
		{
			nomoney.alpha-= 0.01f;	
		}	
		if(combobg.alpha>0)
		{
			combobg.alpha-= 0.01f;	
		}	
		
	
		// Spawn checks run only every tenth frame, about six times a second at 60 fps, so real
		// gaps are generateStep rounded up to the next check.
		if (Time.frameCount % 10 == 0) 
		{
			if(SceneManager.gamemode == 2 ||SceneManager.currentMode==Scenemode.EndlessMode) 
			{
				if(i<=4){
					// Wave index 0 spawns only putong zombies, six in all, one of every three
					// possibly turned into a crawler by putong.
					if( i == 0 && Time.time - preTime > generateStep && ZombieNum <= maxZombieNum && totalZombieNum < waves[i])
					{
							this.putong();
							zombieArray.Add (newZombie);
							ZombieNum++;
							totalZombieNum++;
							preTime = Time.time;					
					}
					// A coin flip picks run or putong, each falling back to the other once its cap
					// is reached; with putongmax at 6 the caps are 4 runners and 3 plain, exactly
					// the seven spawns of this wave.
					if( i == 1 && Time.time - preTime > generateStep && ZombieNum <= maxZombieNum && totalZombieNum < waves[i])
					{
							int sj = Random.Range(0,2);	
							if(sj==0){
								if(runnum<(putongmax-2)){
									run();
									runnum++;
								}else{
									putong();
									putongnum++;
								}
							}
							if(sj==1){
								if(putongnum<(putongmax-3)){
									putong();
									putongnum++;
								}else{
									run();
									runnum++;
								}							
							}						
							zombieArray.Add(newZombie);
							ZombieNum++;
							totalZombieNum++;
							preTime = Time.time;					
					}	
					if( i == 2 && Time.time - preTime > generateStep && ZombieNum <= maxZombieNum && totalZombieNum < waves[i])
					{
						// All spawns but the last use the wave-1 mix; the eighth and final spawn
						// is always a knife zombie.
						if(totalZombieNum<waves[i]-1){
							int sj = Random.Range(0,2);	
							if(sj==0){
								if(runnum<(putongmax-2)){
									run();
									runnum++;
								}else{
									putong();
									putongnum++;
								}
							}
							if(sj==1){
								if(putongnum<(putongmax-3)){
									putong();
									putongnum++;
								}else{
									run();
									runnum++;
								}							
							}						
							zombieArray.Add(newZombie);
							ZombieNum++;
							totalZombieNum++;
							preTime = Time.time;					
						}else{
							knife();
							zombieArray.Add(newZombie);
							ZombieNum++;
							totalZombieNum++;
							preTime = Time.time;						
						}
					}	
					if( i == 3 && Time.time - preTime > generateStep && ZombieNum <= maxZombieNum && totalZombieNum < waves[i])
					{
						if(totalZombieNum<waves[i]-1){
							// Three-way pick with caps of 4 run, 3 plain and 2 knife, each choice
							// falling back in a fixed order when its own cap is full; the ninth
							// and last spawn is a small boss.
							int sj = Random.Range(0,3);	
							if(sj==0){
								if(runnum<4){
									run();
									runnum++;
								}else if(putongnum<3){
									putong();
									putongnum++;
								}else if(knifenum<2){
									knife();
									knifenum++;
								}
							}
							if(sj==1){
								if(putongnum<3){
									putong();
									putongnum++;
								}else if(runnum<4){
									run();
									runnum++;
								}else if(knifenum<2){
									knife();
									knifenum++;
								}							
							}						
							if(sj==2){
								if(knifenum<2){
									knife();
									knifenum++;
								}else if(putongnum<3){
									putong();
									putongnum++;
								}else if(runnum<4){
									run();
									runnum++;
								}							
							}						
							zombieArray.Add(newZombie);
							ZombieNum++;
							totalZombieNum++;
							preTime = Time.time;					
						}else{
							smallboss();
							zombieArray.Add(newZombie);
							ZombieNum++;
							totalZombieNum++;
							preTime = Time.time;						
						}
					}	
					if( i == 4 && Time.time - preTime > generateStep && ZombieNum <= maxZombieNum && totalZombieNum < waves[i])
					{				
						// In the 15-spawn wave the sixth spawn (totalZombieNum 5) is a small boss
						// and the fifteenth a big boss; the rest use the three-way pick with caps
						// 5, 5 and 3.
						if(totalZombieNum==5){
							smallboss();
							zombieArray.Add(newZombie);
							ZombieNum++;
							totalZombieNum++;
							preTime = Time.time;
						}else if(totalZombieNum==waves[i]-1){
							// The big boss waits for an empty field; until ZombieNum is zero this
							// branch does nothing and the check repeats on later frames.
							if(ZombieNum==0){
								bigboss();
								zombieArray.Add(newZombie);
								ZombieNum++;
								totalZombieNum++;
								preTime = Time.time;						
							}
						}else{
							int sj = Random.Range(0,3);
							if(sj==0){
								if(runnum<5){
									run();
									runnum++;
								}else if(putongnum<5){
									putong();
									putongnum++;
								}else if(knifenum<3){
									knife();
									knifenum++;
								}
							}
							if(sj==1){
								if(putongnum<5){
									putong();
									putongnum++;
								}else if(runnum<5){
									run();
									runnum++;
								}else if(knifenum<3){
									knife();
									knifenum++;
								}							
							}						
							if(sj==2){
								if(knifenum<3){
									knife();
									knifenum++;
								}else if(putongnum<5){
									putong();
									putongnum++;
								}else if(runnum<5){
									run();
									runnum++;
								}							
							}						
							zombieArray.Add(newZombie);
							ZombieNum++;
							totalZombieNum++;
							preTime = Time.time;
						}
					}
					// A wave ends only when its total has spawned and no counted zombie remains.
					if(totalZombieNum==waves[i]&&ZombieNum==0){				
						wavend();
					}				
				}else if(i>4){
					// Same pattern as wave index 4, but the total, boss position and caps come
					// from wave6, smallbossnum and the max fields that grow in wavend.
					if(Time.time - preTime > generateStep && ZombieNum <= maxZombieNum && totalZombieNum < wave6)
					{				
						if(totalZombieNum==smallbossnum){
							smallboss();
							zombieArray.Add(newZombie);
							ZombieNum++;
							totalZombieNum++;
							preTime = Time.time;
						}else if(totalZombieNum==wave6-1){
							if(ZombieNum==0){
								bigboss();
								zombieArray.Add(newZombie);
								ZombieNum++;
								totalZombieNum++;
								preTime = Time.time;						
							}
						}else{
							int sj = Random.Range(0,3);
							if(sj==0){
								if(runnum<runmax){
									run();
									runnum++;
								}else if(putongnum<putongmax){
									putong();
									putongnum++;
								}else if(knifenum<knifemax){
									knife();
									knifenum++;
								}
							}
							if(sj==1){
								if(putongnum<putongmax){
									putong();
									putongnum++;
								}else if(runnum<runmax){
									run();
									runnum++;
								}else if(knifenum<knifemax){
									knife();
									knifenum++;
								}							
							}						
							if(sj==2){
								if(knifenum<knifemax){
									knife();
									knifenum++;
								}else if(putongnum<putongmax){
									putong();
									putongnum++;
								}else if(runnum<runmax){
									run();
									runnum++;
								}							
							}						
							zombieArray.Add(newZombie);
							ZombieNum++;
							totalZombieNum++;
							preTime = Time.time;
						}
					}	
					if(totalZombieNum==wave6&&ZombieNum==0){				
						wavend();
					}				
				}
			}
		
   		}

	}
	/// <summary>
	/// Zeroes the per-wave counters, advances i and shows the next banner, which also delays the
	/// next spawn by two seconds.
	/// </summary>
	void wavend(){

		totalZombieNum = 0;
		runnum=0;
		putongnum=0;
		knifenum=0;
		
		i++;
		showwaves(i+1);
		Invoke("hidewaves", 2.0f);

		generateStep -=0.5f;

		// Growth starts only when i reaches 6: index 5 uses 18 spawns, a boss at spawn 6 and caps
		// 6/4/6, and index 6 uses 21, 7 and 7/5/7.
		if(i>5){
			wave6=wave6+3;
			smallbossnum++;
			knifemax++;
			runmax++;
			putongmax++;
		}
		// The list is only emptied here, not destroyed, since a wave ends only once ZombieNum is
		// zero.
		zombieArray.Clear();		
		// Clamped after the subtraction, so a step of 1.0 drops to 0.5 and is raised back to 1.
		generateStep = Mathf.Max(1f,generateStep);
	}


	/// <summary>
	/// Static so a zombie can unregister without a reference to the manager; ArrayList.Remove does
	/// nothing for an object not in the list.
	/// </summary>
	public static void DeleteZombie(GameObject gameObject)
	{
		if (zombieArray.Count > 0) 
		{
			zombieArray.Remove(gameObject);
		}
	}

	/// <summary>
	/// Destroys every tracked zombie, hides the banner, then reruns Start to restore the shared
	/// counters and wave state.
	/// </summary>
	public void reset()
	{
		if (zombieArray != null)    //reset all zombie and clear zombielist
		{
			foreach(GameObject zom in zombieArray)
			{
				Destroy(zom);
			}
			zombieArray.Clear();
		}
		hidewaves();//hidewave
		Start();
	}

	/// <summary>
	/// One TweenScale is added per banner and hidewaves destroys it two seconds later through
	/// Invoke, so each showwaves call needs a matching hidewaves.
	/// </summary>
	public void showwaves(int w)//showwave
	{
		bigwave.SetActiveRecursively(true);
		// Holding preTime two seconds in the future makes the next spawn wait generateStep plus
		// the banner time.
		preTime = Time.time + 2.0f;
		TweenScale tween = bigwave.AddComponent<TweenScale>();
		tween.method = UITweener.Method.BounceOut;
		tween.duration = 1.0f;
		tween.from = Vector3.zero;
		tween.to = Vector3.one;
		wave.text = "wave" + w;
	}
	
	public void hidewaves()
	{
		bigwave.SetActiveRecursively(false);
		Destroy(bigwave.GetComponent<TweenScale>());
		wave.text = string.Empty;
	}

	public void gameover()//gameovermethod
	{	
		// Zombies are destroyed and the timescale set to 0 before the summary, so nothing moves
		// behind the game-over panel.
		foreach(GameObject zom in zombieArray)
		{
			Destroy(zom);
		}
		zombieArray.Clear();
		PlayerHealth.hitEffectTime = 0.0f;
		Time.timeScale = 0;
		DragCross.pause = true;
		govermoney.text=""+playerstate.jinqian;
		shadishu.text=""+killed;
		headshots.text=""+hdnum;
		// The streak that death ends counts too, as a miss would keep it.
		if(playerstate.combos>maxcombos){
			maxcombos = playerstate.combos;
		}
		combos.text=""+maxcombos;
		// Guards the division when no shots were used; otherwise 30 hits from 40 shots gives 75,
		// and the int cast truncates 2 of 3 to 66.
		if(playerstate.useedzidan==0){
			hitrate = 0;
			usedbomb.text="0";
		}else{
		hitrate = (int)((float)playerstate.mingzhong/playerstate.useedzidan*100);
		usedbomb.text=""+hitrate+"%";
		}
		wavetext.text=""+(i+1);
		fenshuzhi.text=""+playerstate.fenshu;
		// Money and bombs left are persisted so they carry over to the next session.
		PlayerPrefs.SetInt("jinqian",playerstate.jinqian);
		PlayerPrefs.SetInt("bomb",playerstate.bombleft);
		panelgameover.gameObject.SetActiveRecursively(true);
		b1.gameObject.SetActiveRecursively(false);
		paihangbang();
		// Opens an interstitial ad through the ad SDK singleton once the summary panel is up.
		Adunion4Unity.Instance.showInterstitialAd("gamegift");
	}
	public void showcombos()//when killed combos++...show combos 
	{
		// Showing a combo clears the miss label; both labels and combobg then fade at 0.01 per
		// frame in Update.
		lablemiss.alpha = 0;
		lablecombos.alpha = 1;
		lablecombos.text = "combos"+playerstate.combos;
		combobg.alpha = 1;
		combo.SetActiveRecursively(true);
		// Replaces the TweenPosition each time; the hideself callback on combo runs when the tween
		// finishes.
		Destroy(combo.GetComponent<TweenPosition>());
		TweenPosition tween = combo.AddComponent<TweenPosition>();
		tween.method = UITweener.Method.BounceIn;
		tween.from = new Vector3(211.3815f, 0.0f, 0.0f);
		tween.to = new Vector3(211.3815f, 30.0f, 0.0f);
		tween.duration = 1;
		tween.eventReceiver = combo;
		tween.callWhenFinished = "hideself";
	}
	public void ShowMiss()//empty combo
	{
		// The best streak is saved before the streak is zeroed, so a miss never loses it.
		if(playerstate.combos>maxcombos){
			maxcombos = playerstate.combos;
		}
		playerstate.combos = 0;
		lablemiss.alpha = 1;
	}
	
		
	private void fadealphac()//fade
	{
		lablecombos.alpha -= 0.01f;
	}
	
	private void fadealpham()//fade
	{
		lablemiss.alpha -= 0.01f;
	}
	
	
	private void daojureset()
	{
	}
	
	
	/// <summary>
	/// One call in three becomes a crawler; otherwise one of the three prefabs walks a random lane
	/// 1..5 (Random.Range with ints excludes the max) at footStep 3.5.
	/// </summary>
	private void putong()//putong
	{
		int a = Random.Range(0, 3);
		if (a == 0) {
			crawl();
		} else {	
		int b = Random.Range(0,3);
		
		if(b == 0)
		{
			
			int direction = Random.Range(1,6);

			newZombie = (GameObject)Instantiate(Zombie1, zombiepoint[direction-1].position, zombiepoint[direction-1].rotation);
			string lineName="line"+direction;
		
			newZombie.GetComponent<ZombieMovement>().line = GameObject.Find(lineName);
			newZombie.GetComponent<ZombieMovement>().footStep = 3.5f;
			newZombie.GetComponent<ZombieMovement>().walkName = "walk";
			tongyong();
		}
		
		else if(b == 1)
		{
			int direction = Random.Range(1,6);

			newZombie = (GameObject)Instantiate(Zombie2, zombiepoint[direction-1].position, zombiepoint[direction-1].rotation);
			string lineName="line"+direction;
			
			newZombie.GetComponent<ZombieMovement>().line = GameObject.Find(lineName);
			newZombie.GetComponent<ZombieMovement>().footStep = 3.5f;
			newZombie.GetComponent<ZombieMovement>().walkName = "walk";
			tongyong();
		}
		else
		{
			int direction = Random.Range(1,6);

			newZombie = (GameObject)Instantiate(Zombie3, zombiepoint[direction-1].position, zombiepoint[direction-1].rotation);
			string lineName="line"+direction;
			
			newZombie.GetComponent<ZombieMovement>().line = GameObject.Find(lineName);
			newZombie.GetComponent<ZombieMovement>().footStep = 3.5f;
			newZombie.GetComponent<ZombieMovement>().walkName = "walk";
			tongyong();
		}
		}
	}

	/// <summary>
	/// Same shape as putong, but the non-crawling zombie uses the run animation and footStep 6.
	/// </summary>
	private void run()//run
	{
		int a = Random.Range(0, 3);
		if(a == 0)
		{
			crawl();
		}
		else
		{
		int b = Random.Range(0,3);
		
		if(b == 0)
		{
			int direction = Random.Range(1,6);

			newZombie = (GameObject)Instantiate(Zombie1, zombiepoint[direction-1].position, zombiepoint[direction-1].rotation); 
			string lineName="line"+direction;
			
			newZombie.GetComponent<ZombieMovement>().line = GameObject.Find(lineName);
			newZombie.GetComponent<ZombieMovement>().footStep = 6f;
			newZombie.GetComponent<ZombieMovement>().walkName = "run";
			tongyong();
		}
		
		else if(b == 1)
		{
			int direction = Random.Range(1,6);

			newZombie = (GameObject)Instantiate(Zombie2, zombiepoint[direction-1].position, zombiepoint[direction-1].rotation); 
			string lineName="line"+direction;
			
			newZombie.GetComponent<ZombieMovement>().line = GameObject.Find(lineName);
			newZombie.GetComponent<ZombieMovement>().footStep = 6f;
			newZombie.GetComponent<ZombieMovement>().walkName = "run";
			tongyong();
		}
		 else
		{
			int direction = Random.Range(1,6);

			newZombie = (GameObject)Instantiate(Zombie3, zombiepoint[direction-1].position, zombiepoint[direction-1].rotation); 
			string lineName="line"+direction;
			
			newZombie.GetComponent<ZombieMovement>().line = GameObject.Find(lineName);
			newZombie.GetComponent<ZombieMovement>().footStep = 6f;
			newZombie.GetComponent<ZombieMovement>().walkName = "run";
			tongyong();
		}
		}
		
	}
	
	/// <summary>
	/// Crawlers use lanes 2..5 only, get a lowered controller center and attackdis 0.5 below the
	/// prefab value, and are marked crawling with the falldead death animation.
	/// </summary>
	private void crawl()//crawl
	{
		int a = Random.Range(0,3);
		int c = Random.Range (2,6);
		if(a == 0)
		{
			newZombie = (GameObject)Instantiate(Zombie1, zombiepoint[c-1].position, zombiepoint[c-1].rotation); 
			string lineName="line"+c; 
			
			newZombie.GetComponent<ZombieMovement>().line = GameObject.Find(lineName);
			newZombie.GetComponent<ZombieMovement>().footStep = 2.5f;
			newZombie.GetComponent<ZombieMovement>().walkName = "crawl";
			newZombie.GetComponent<CharacterController>().center = new Vector3(0.1f, -1.2f,0.8f);
			newZombie.GetComponent<ZombieMovement>().attackdis-=0.5f;
			newZombie.GetComponent<ZombieDamageReceiver>().iscrawling=true;
			newZombie.GetComponent<ZombieDamageReceiver>().deadname = "falldead";	
			tongyong();
		}	
		else if(a == 1)
		{	
			newZombie = (GameObject)Instantiate(Zombie2, zombiepoint[c-1].position, zombiepoint[c-1].rotation); 
			string lineName="line"+c; 
			
			newZombie.GetComponent<ZombieMovement>().line = GameObject.Find(lineName);
			newZombie.GetComponent<ZombieMovement>().footStep = 2.5f;
			newZombie.GetComponent<ZombieMovement>().walkName = "crawl";
			newZombie.GetComponent<CharacterController>().center = new Vector3(0.1f, -1.2f,0.8f);
			newZombie.GetComponent<ZombieMovement>().attackdis-=0.5f;
			newZombie.GetComponent<ZombieDamageReceiver>().iscrawling=true;
			newZombie.GetComponent<ZombieDamageReceiver>().deadname = "falldead";	
			tongyong();
		}	
		else 
		{
			newZombie = (GameObject)Instantiate(Zombie3, zombiepoint[c-1].position, zombiepoint[c-1].rotation); 
			string lineName="line"+c; 
			
			newZombie.GetComponent<ZombieMovement>().line = GameObject.Find(lineName);
			newZombie.GetComponent<ZombieMovement>().footStep = 2.5f;
			newZombie.GetComponent<ZombieMovement>().walkName = "crawl";
			newZombie.GetComponent<CharacterController>().center = new Vector3(0.1f, -1.2f,0.8f);
			newZombie.GetComponent<ZombieMovement>().attackdis-=0.5f;
			newZombie.GetComponent<ZombieDamageReceiver>().iscrawling=true;
			newZombie.GetComponent<ZombieDamageReceiver>().deadname = "falldead";	
			tongyong();
		}
	}

	private void knife()//knife
	{	
		int rd = Random.Range(1,4);	
		// Spawns near one of the three nurse points, jittered by up to 0.3 in x and 0.5 in z and
		// turned 10..39 degrees about y; no lane line is assigned.
		newZombie = (GameObject)Instantiate(Zombie5, nursepoint[rd-1].position+new Vector3(Random.Range(-0.3f,0.3f),0,Random.Range(-0.5f,0.5f)), Quaternion.Euler(0, Random.Range(10,40), 0));
		tongyong();
	}
	
	private void smallboss()//smallboss
	{
		// Always enters at the fourth spawn point on line4 with attackdis fixed at 7.
		newZombie = (GameObject)Instantiate(Zombie4, zombiepoint[3].position, zombiepoint[3].rotation); 
		newZombie.GetComponent<ZombieMovement>().line = GameObject.Find("line4");
		newZombie.GetComponent<ZombieMovement>().footStep = 3f;
		newZombie.GetComponent<ZombieMovement>().attackdis = 7f;
		tongyong();	
	}
	private void bigboss()//bigboss
	{
		// Spawns at zombiepoint[3], follows line5, and moves slower than the small boss, with
		// footStep 2 and attackdis 6.
		newZombie = (GameObject)Instantiate(Zombie6, zombiepoint[3].position, zombiepoint[3].rotation); 
		newZombie.GetComponent<ZombieMovement>().line = GameObject.Find("line5");
		newZombie.GetComponent<ZombieMovement>().footStep = 2f;
		newZombie.GetComponent<ZombieMovement>().attackdis = 6f;
		tongyong();
	}
	
	
	/// <summary>
	/// Final step of every spawn method: newZombie is tagged as endless only when it has a
	/// ZombieMovement, then activated before Update adds it to zombieArray.
	/// </summary>
	private void tongyong()
	{
		if(newZombie.GetComponent<ZombieMovement>()){
			newZombie.GetComponent<ZombieMovement>().myType = Zombiestye.endless;
		}
		newZombie.SetActiveRecursively(true);
	}
	/// <summary>
	/// Keeps a top-three table for score, kills, wave and hit rate, shifting lower entries down;
	/// missing keys read as 0. With 500, 300, 100 stored, a score of 400 gives 500, 400, 300, and
	/// ties never enter because the checks use &gt;.
	/// </summary>
	private void paihangbang(){//rank store
		if(playerstate.fenshu>PlayerPrefs.GetInt("fenshumax1", 0)){
			PlayerPrefs.SetInt("fenshumax3", PlayerPrefs.GetInt("fenshumax2", 0));
			PlayerPrefs.SetInt("fenshumax2", PlayerPrefs.GetInt("fenshumax1", 0));
			PlayerPrefs.SetInt("fenshumax1", playerstate.fenshu);
		}else if(playerstate.fenshu>PlayerPrefs.GetInt("fenshumax2", 0)){
			PlayerPrefs.SetInt("fenshumax3", PlayerPrefs.GetInt("fenshumax2", 0));
			PlayerPrefs.SetInt("fenshumax2", playerstate.fenshu);
		}else if(playerstate.fenshu>PlayerPrefs.GetInt("fenshumax3", 0)){
			PlayerPrefs.SetInt("fenshumax3", playerstate.fenshu);
		}
		// The last run's value is stored whether or not it made the table.
		PlayerPrefs.SetInt("fenshulast", playerstate.fenshu);
		
		if(killed>PlayerPrefs.GetInt("killedmax1", 0)){
			PlayerPrefs.SetInt("killedmax3", PlayerPrefs.GetInt("killedmax2", 0));
			PlayerPrefs.SetInt("killedmax2", PlayerPrefs.GetInt("killedmax1", 0));
			PlayerPrefs.SetInt("killedmax1", killed);
		}else if(killed>PlayerPrefs.GetInt("killedmax2", 0)){
			PlayerPrefs.SetInt("killedmax3", PlayerPrefs.GetInt("killedmax2", 0));
			PlayerPrefs.SetInt("killedmax2", killed);
		}else if(killed>PlayerPrefs.GetInt("killedmax3", 0)){
			PlayerPrefs.SetInt("killedmax3", killed);
		}
		PlayerPrefs.SetInt("killedlast", killed);
		
		
		if(i>PlayerPrefs.GetInt("wavemax1", 0)){
			PlayerPrefs.SetInt("wavemax3", PlayerPrefs.GetInt("wavemax2", 0));
			PlayerPrefs.SetInt("wavemax2", PlayerPrefs.GetInt("wavemax1", 0));
			PlayerPrefs.SetInt("wavemax1", i);
		}else if(i>PlayerPrefs.GetInt("wavemax2", 0)){
			PlayerPrefs.SetInt("wavemax3", PlayerPrefs.GetInt("wavemax2", 0));
			PlayerPrefs.SetInt("wavemax2", i);
		}else if(i>PlayerPrefs.GetInt("wavemax3", 0)){
			PlayerPrefs.SetInt("wavemax3", i);
		}
		PlayerPrefs.SetInt("wavelast", i);
		
		if(hitrate>PlayerPrefs.GetInt("rate1", 0)){
			PlayerPrefs.SetInt("rate3", PlayerPrefs.GetInt("rate2", 0));
			PlayerPrefs.SetInt("rate2", PlayerPrefs.GetInt("rate1", 0));
			PlayerPrefs.SetInt("rate1", hitrate);
		}else if(hitrate>PlayerPrefs.GetInt("rate2", 0)){
			PlayerPrefs.SetInt("rate3", PlayerPrefs.GetInt("rate2", 0));
			PlayerPrefs.SetInt("rate2", hitrate);
		}else if(hitrate>PlayerPrefs.GetInt("rate3", 0)){
			PlayerPrefs.SetInt("rate3", hitrate);
		}
		PlayerPrefs.SetInt("ratelast", hitrate);
		
	}
	private void moregame() {
        Adunion4Unity.Instance.linkTo("moregame");
    }
	void OnGUI()
	{
	 
	}
}

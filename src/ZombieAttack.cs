/*
 * Zombie attack: Attack runs at most once per attackTime while isActive and picks a clip by clone
 * name, crawl state or walk clip; after attackTime diaoxue shakes the camera for Zombie4 and
 * Zombie6, and hurt then sends damage to target.
 */
using UnityEngine;
public class ZombieAttack : MonoBehaviour {
	public  Transform target;
	private float nextAttackTime;
	public  int damage;
	public float attackTime;
	public bool isActive;
	private Animation anim;
	public string attackname;
	// Use this for initialization
	void Start () {
		anim=gameObject.GetComponentInChildren<Animation>();
		isActive=true;
	}
	
	void Attack () {
		// Callers may send Attack every frame; e.g. with attackTime 2, a call at t=10 blocks
		// further attacks until t=12.
		if(Time.time>nextAttackTime && isActive) {	
			nextAttackTime=Time.time+attackTime;
			anim.Stop();
			if(gameObject.GetComponent<bigboss>()){
				gameObject.GetComponent<bigboss>().enabled=false;
			}
			if(gameObject.name=="Zombie4(Clone)"){
				attackname="attack";
			}else if(gameObject.name=="Zombie6(Clone)"){
				attackname="zadi";
			}else if(gameObject.GetComponent<ZombieDamageReceiver>().iscrawling){
				attackname="fallattack";
			}else if(gameObject.GetComponent<ZombieMovement>().walkName=="walk"){
				attackname="attack2";
			}else {
				attackname="attack";
			}
			anim.CrossFade(attackname);
			Invoke("diaoxue",attackTime);
			
		}
	}
	void Update () {
		
		
	}
	
	void diaoxue(){
		if(gameObject.name=="Zombie4(Clone)" || gameObject.name=="Zombie6(Clone)"){
			// Zombie4 and Zombie6 deal damage a further 0.5 seconds later; isDead is checked here,
			// before that delay.
			GameObject.Find("mainCam").BroadcastMessage("shake",SendMessageOptions.RequireReceiver);
			if(!gameObject.GetComponent<ZombieDamageReceiver>().isDead){
				Invoke("hurt",0.5f);
			}
		}else if(!gameObject.GetComponent<ZombieDamageReceiver>().isDead){
			Invoke("hurt",0.0f);
		}
	}
	void OnGUI(){
		
	}
	void hurt(){
		object[] arr = new object[2];
		arr[0]=damage;
		arr[1]=false;
		target.SendMessageUpwards("ApplyDamage",arr,SendMessageOptions.DontRequireReceiver);
	}
	
}

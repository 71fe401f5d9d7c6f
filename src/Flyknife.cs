/*
 * Thrown knife that spins about its x axis and expires after five seconds; hitting the collider
 * named Cube1 adds a daoba overlay to the main panel, removes the knife and sends ApplyDamage
 * upwards with 20 damage, while other hits remove it half a second later.
 */
using UnityEngine;

public class Flyknife : MonoBehaviour {
	public GameObject daoba;
	public GameObject knifehit;
	public Camera cam;
	public AudioClip[] collisonsound;
	// Use this for initialization
	
	void Start () {
		Destroy(gameObject,5.0f);
	}
	
	// Update is called once per frame
	void Update () {
	transform.Rotate(400*Time.deltaTime,0,0);
	}
	Vector2 p;
	Vector3 collisionp;
	void OnCollisionEnter(Collision collision){
		if(collision.collider.name=="Cube1"){
			collisionp=transform.localPosition;
			p=cam.WorldToScreenPoint(collisionp);
			p=new Vector2(p.x-Screen.width/2,p.y-Screen.height/2);
			// Adds the daoba prefab to the main panel and places the clone that AddChild returns.
			GameObject overlay=NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Panelmain"),daoba);
			overlay.transform.localScale=new Vector3(283,336,0);
			overlay.transform.localPosition=Vector3.zero;
			// Destroy takes effect at the end of the frame, so the message below is still sent.
			Destroy(gameObject);
			object[] arr=new object[3];
			arr[0]=20;
			arr[1]=true;
			arr[2]=collision.transform.position;
			collision.collider.SendMessageUpwards("ApplyDamage",arr,SendMessageOptions.DontRequireReceiver);
		}else{
			Destroy(gameObject,0.5f);
		}
	
	}
	void ApplyDamage(object[] arr){
		Vector3 hitPoint=(Vector3)arr[2];
		audio.clip=collisonsound[0];
		audio.volume=1.0f;
		audio.Play();
		rigidbody.useGravity=true;
		// Physics.gravity is global, so this sets gravity for every rigidbody in the scene.
		Physics.gravity=new Vector3(0,-10,0);
		// Integer Random.Range excludes its maximum, so x is 5 to 9 and y and z are -10 to 9
		// before the force is scaled by 1000.
		Vector3 direction=new Vector3(Random.Range(5,10),Random.Range(-10,10),Random.Range(-10,10));
		rigidbody.AddForceAtPosition(direction*1000,hitPoint);
		Instantiate(knifehit,transform.position, knifehit.transform.rotation);
	}
}

using UnityEngine;

/// <summary>
/// On the nurse: NavMeshMove sends Attack near her spot, and while she lives she throws a knife at
/// the target every throwTime seconds.
/// </summary>
public class knifethrow : MonoBehaviour {
	public GameObject knife;
	public Transform target;
	public float throwTime=3f;
	public float speed=10f;
	private float nextTime;
	
	void Attack () {
		if(Time.time<nextTime||gameObject.GetComponent<ZombieDamageReceiver>().isDead){
			return;
		}
		nextTime=Time.time+throwTime;
		gameObject.GetComponentInChildren<Animation>().CrossFade("attack");
		// Thrown from above her head, clear of her own colliders.
		Vector3 from=transform.position+Vector3.up*1.5f;
		GameObject k=(GameObject)Instantiate(knife,from,Quaternion.identity);
		k.rigidbody.velocity=(target.position-from).normalized*speed;
	}
}

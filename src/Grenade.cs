/*
 * Destroys a thrown projectile in one of four ways: after three seconds, half a second after
 * touching the floor, at once on hitting an enemy-tagged part, or at once on hitting a pickup,
 * which is first told to Interact.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{
	public bool detachChildren;
	public Transform explosion;
	GameObject[] playerThings;

	void  Start () {
		Invoke("DestroyNow", 3);

	}

	void  Update () {

	}

	void  OnCollisionEnter ( Collision collision  ) {

		if(collision.collider.name =="Floor")
		{
			Invoke("DestroyNow", 0.5f);
		}
		else if(collision.gameObject.tag=="Enemy" || collision.gameObject.tag=="fangzi" || collision.gameObject.tag=="leg" || collision.gameObject.tag=="head")
		{
			DestroyNow ();
		}
		else if(collision.gameObject.tag=="PickUp")
			{
				collision.gameObject.SendMessage ("Interact", SendMessageOptions.DontRequireReceiver);
				DestroyNow ();
			}

	}

	/// <summary>
	/// Children are detached before the destroy so that they outlive it. The explosion spawns at
	/// the last position, and the object named mainCam must have a shake receiver.
	/// </summary>
	void  DestroyNow (){
	
		if (detachChildren) {
			transform.DetachChildren ();
		}
		DestroyObject (gameObject);
		if (explosion) {
			
			Instantiate (explosion, transform.position, Quaternion.identity);
		}
		
		GameObject.Find("mainCam").BroadcastMessage ("shake", SendMessageOptions.RequireReceiver);
		
	}
}

using UnityEngine;

public class bombcollision : MonoBehaviour {
	public Transform explosionPrefab; 
	void OnCollisionEnter(Collision collision) {

// Rotate the object so that the y-axis faces along the normal of the surface
	    ContactPoint contact = collision.contacts[0];
      	// Only the first contact is used. The bomb is removed on any collision.
      	Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Vector3 pos = contact.point;
        Instantiate(explosionPrefab, pos, rot);
       Destroy(gameObject);
       
    }
}

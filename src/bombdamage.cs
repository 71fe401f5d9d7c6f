using UnityEngine;
using System.Collections;

/// <summary>
/// On the explosion: hurts each zombie within radius once, with no hit point.
/// </summary>
public class bombdamage : MonoBehaviour {
	public int damage=100;
	public float radius=5f;
	
	void Start () {
		foreach(GameObject zom in new ArrayList(ZombieManager.zombieArray)){
			if(zom&&Vector3.Distance(zom.transform.position,transform.position)<=radius){
				object[] arr={damage,true,null};
				zom.SendMessage("ApplyDamage",arr,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

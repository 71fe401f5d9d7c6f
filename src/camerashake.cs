using UnityEngine;
using System.Collections;

/// <summary>
/// On mainCam: "shake" (grenades, boss hits) shakes the camera for a few frames, then puts it back.
/// </summary>
public class camerashake : MonoBehaviour {
	public float amount=0.1f;
	public int frames=10;
	private Vector3 home;
	
	void Start () {
		home=transform.localPosition;
	}
	
	IEnumerator shake(){
		for(int k=0;k<frames;k++){
			transform.localPosition=home+new Vector3(Random.Range(-amount,amount),Random.Range(-amount,amount),0);
			yield return null;
		}
		transform.localPosition=home;
	}
}

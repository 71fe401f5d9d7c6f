/*
 * Makes a muzzle flash: it sends Activate to this object and its children, then emits one particle
 * burst from each child emitter.
 */
using UnityEngine;
public class MuzzleFlash : MonoBehaviour
{	
	
	void MuzzleFlash1 ()
	{
		BroadcastMessage ("Activate", SendMessageOptions.DontRequireReceiver);
		ParticleEmitter[] emitters = GetComponentsInChildren<ParticleEmitter> (); 
		foreach (ParticleEmitter emitter in emitters)
		{
			emitter.Emit ();
		}
	}
}

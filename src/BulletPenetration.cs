/*
 * Carries one Inspector-settable value, penetrateValue, which defaults to 1; the class has no
 * behaviour.
 */
using UnityEngine;
public class BulletPenetration : MonoBehaviour {
	public int penetrateValue=1;
}

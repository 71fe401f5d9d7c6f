using UnityEngine;

/// <summary>
/// On a zombie's head collider. gunfire kills the zombie through it once, while isActive is set.
/// </summary>
public class headshot : MonoBehaviour {
	public bool isdead=false;
	public bool isActive=true;
}

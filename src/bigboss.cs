using UnityEngine;

/// <summary>
/// On the big boss. zombie counts the little zombies that belong to it.
/// </summary>
public class bigboss : MonoBehaviour {
	public static int zombie;
}

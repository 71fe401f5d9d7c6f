using UnityEngine;

/// <summary>
/// The crosshair drag for touch screens. Pause and game over set pause, back clears it.
/// </summary>
public class DragCross : MonoBehaviour {
	public static bool pause;
}

using UnityEngine;

/// <summary>
/// On the floating labels and the combo group: their tweens send hideself when they end.
/// </summary>
public class selfhide : MonoBehaviour {
	void hideself(){
		gameObject.SetActiveRecursively(false);
	}
}

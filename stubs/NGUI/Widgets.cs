// A small replacement for the NGUI widgets (not NGUI's code), written from the game's calls: labels,
// sprites, textures, sliders and panels keep the state that the start program shows.
using UnityEngine;

public class UIWidget : MonoBehaviour { public float alpha = 1f; }
public class UILabel : UIWidget { public string text = ""; }
public class UISprite : UIWidget { }
public class UITexture : UIWidget { }
public class UISlider : MonoBehaviour { public float sliderValue = 1f; }
public class UIPanel : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	/// <summary>The widget under the pointer: none unless the start program holds a widget down.</summary>
	public static RaycastHit lastHit;
}

public static class NGUITools
{
	/// <summary>Instantiates the prefab under the parent, at local position zero and scale one.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
	public static void SetActive(GameObject go, bool state) { go.SetActiveRecursively(state); }
}

/// <summary>Sends functionName to the target (its own object if none) when the widget is clicked, pressed or released.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnPress(bool isPressed) { if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }
	void Send()
	{
		GameObject to = target ? target : gameObject;
		if (includeChildren) to.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		else to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

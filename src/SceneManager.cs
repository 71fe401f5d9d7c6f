using UnityEngine;
using System.Collections;

/// <summary>
/// The mode of the game scene and the story modes' counters, in statics. erlou is the upper floor.
/// </summary>
public class SceneManager : MonoBehaviour {
	public static Scenemode currentMode=Scenemode.EndlessMode;
	public static int gamemode;
	public static int ZombieNum;
	public static bool erlou=false;
	public static ArrayList zombieList=new ArrayList();
}

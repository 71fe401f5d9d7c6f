using UnityEngine;

/// <summary>
/// On the player: where the zombies' and the knives' ApplyDamage lands. At 0 health the game is
/// over, once.
/// </summary>
public class PlayerHealth : MonoBehaviour {
	public static float hitEffectTime;
	
	void ApplyDamage(object[] arr){
		playerstate.health-=(int)arr[0];
		if(playerstate.health<=0&&!ZombieManager.playerdead){
			ZombieManager.playerdead=true;
			ZombieManager.self.gameover();
		}
	}
}

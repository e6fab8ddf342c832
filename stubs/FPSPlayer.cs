// Stands in for the first-person kit's FPSPlayer, which can't be had here: the player's hit points
// and the death that the mission controllers wait for.
using UnityEngine;

public class FPSPlayer : MonoBehaviour {

	// Full health.
	public float hitPoints = 1000;
	public bool crosshairEnabled = true;

	void ApplyDamage (float damage) {
		hitPoints -= damage;
		if (hitPoints <= 0) {
			GameController_TLC2.isPlayerHealthEnded = true;
			MissionManager.isPlayerHealthEnded = true;
		}
	}
}

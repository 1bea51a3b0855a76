/*
 * Adds one to GameManager.greenObjects when the Player touches it, then hides itself so it counts
 * once.
 */
using UnityEngine;

public class TriggerGreenSkill : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == "Player") {
			GameManager.greenObjects ++;
			gameObject.SetActive (false);

		}
	}
}

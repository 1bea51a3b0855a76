/*
 * Adds one to GameManager.redObjects when the Player touches it, then hides itself so it counts
 * once.
 */
using UnityEngine;

public class TriggerRedSkill : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == "Player") {
			GameManager.redObjects ++;
			gameObject.SetActive (false);
			
		}
	}
}

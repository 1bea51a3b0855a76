/*
 * Hides the shared Arrow when a Player-tagged collider enters this trigger, if an Arrow exists.
 */
using UnityEngine;

public class TriggerArrow : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player" && Arrow.instance != null) {
			Arrow.instance.DisableArrow ();
		}
	}
}

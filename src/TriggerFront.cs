/*
 * Keeps a static flag, shared by every instance, that is true while a Player-tagged collider is
 * inside this front trigger.
 */
using UnityEngine;

public class TriggerFront : MonoBehaviour {

	public static bool isColliding;

	void Start () {
		isColliding = false;
		
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
			isColliding = true;

		}
	}

	void OnTriggerExit(Collider col){
		if (col.gameObject.tag == "Player") {
			isColliding = false;
		}
	}
}

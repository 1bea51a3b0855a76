/*
 * Sets GameManager's failed flag when a Player-tagged object enters this trigger.
 */
using UnityEngine;

public class LevelFail : MonoBehaviour {
    void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag.Equals("Player")) {
            GameManager.isLevelFailed = true;
        }
    }
}

/*
 * Turns on the assigned object when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class ActivateTrigger : MonoBehaviour {

    public GameObject trigger;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (trigger != null)
            {
                trigger.SetActive(true);
            }
        }
    }
}

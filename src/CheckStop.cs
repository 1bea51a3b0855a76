/*
 * Removes its parent object once the player's car comes to a near stop inside this trigger. The
 * car's Rigidbody comes from GameManager, either in Start or, if it is not yet set there, at the
 * end of the first frame. Until then, trigger events are ignored. Start also resets the static
 * checkStop flag to true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckStop : MonoBehaviour {

    public static bool checkStop;
    Rigidbody rb;
    GameObject parentObject;
    private bool enteredTrigger; 

    // Use this for initialization
    private void Start () {
        checkStop = true;
        enteredTrigger = false;
        if (GameManager.instance.carRigidbody != null)
            rb = GameManager.instance.carRigidbody;
        else
            StartCoroutine(LateStart());
        parentObject = transform.parent.gameObject;
    }

    void Update()
    {
        if (enteredTrigger && rb!=null)
        {
            // A speed below 0.04 units per second counts as stopped: at 0.03 the parent is
            // destroyed on that frame.
            if (rb.velocity.magnitude < 0.04f)
            {
                Destroy(parentObject);
            }
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" && rb != null)
        {
            enteredTrigger = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player" && rb != null)
        {
            enteredTrigger = false;
        }
    }
    IEnumerator LateStart()
    {
        yield return new WaitForEndOfFrame();
        rb = GameManager.instance.carRigidbody;
    }
}

/*
 * Sets GameManager.isCarHit when the car touches an object tagged engel or TrafficCar.
 */
using UnityEngine;

public class CarCollision : MonoBehaviour {

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "engel" || col.gameObject.tag == "TrafficCar")
        {
            GameManager.isCarHit = true;
        }
    }
}

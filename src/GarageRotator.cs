/*
 * Turns objectToRotate about its local Y axis every frame by ratationSpeed degrees per second,
 * scaled by Time.deltaTime so the speed does not depend on frame rate.
 */
using UnityEngine;

public class GarageRotator : MonoBehaviour {

	public Transform objectToRotate;
	public float ratationSpeed = 5f;
	private Vector3 rotationDir = Vector3.zero;

	private float time;

	public void Update () {
		autoRotate ();
	}

	void autoRotate () {
		time = Time.deltaTime;
		rotationDir = new Vector3 (0, (time * ratationSpeed), 0);
		objectToRotate.Rotate (rotationDir, Space.Self);
	}
}

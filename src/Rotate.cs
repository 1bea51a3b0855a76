/*
 * Spins this object one full turn around the up axis every four seconds, looping.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
    void Start() {
        LeanTween.rotateAround(gameObject, Vector3.up, 360, 4f).setLoopClamp();
    }
}

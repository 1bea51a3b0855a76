/*
 * Keeps the wheel angle in one static field, which ControlButton.Reset zeroes.
 */
using UnityEngine;

public class Steering : MonoBehaviour {

    public static float wheelAngle;
}

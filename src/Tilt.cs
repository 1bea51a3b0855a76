/*
 * Steers from device tilt: each LateUpdate low-pass filters the accelerometer's x reading into
 * Steering.wheelAngle.
 */
using UnityEngine;

public class Tilt : MonoBehaviour {
    float AccelerometerUpdateInterval;
    float LowPassKernelSeconds = 0.5f;
    float LowPassFilterFactor;
    float LowPassValue;

    void Start() {
        AccelerometerUpdateInterval = 1.0f / 60.0f;
        // (1/60) / 0.5 gives 1/30, so each frame moves the filtered value a thirtieth of the way
        // toward the new reading.
        LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelSeconds;
        LowPassValue = Input.acceleration.x;
    }

    void LateUpdate() {
        Steering.wheelAngle = LowPassFilterAccelerometer();
    }

    float LowPassFilterAccelerometer() {
        LowPassValue = Mathf.Lerp(LowPassValue, Input.acceleration.x, LowPassFilterFactor);
        return -LowPassValue * 500;
    }
}

/*
 * Pulses this UI element's scale back and forth to 1.1 without end, on estimated real time so it
 * is not tied to Time.timeScale.
 */
using UnityEngine;

public class UIAnim : MonoBehaviour {

	RectTransform rect;

	void Start () {
		rect = GetComponent <RectTransform>();
		LeanTween.scale (rect, new Vector3 (1.1f, 1.1f, 1.1f), 1f).setLoopPingPong ().setUseEstimatedTime (true);
	}
}

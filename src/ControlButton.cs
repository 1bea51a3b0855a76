using UnityEngine;
using UnityEngine.UI;

public class ControlButton : MonoBehaviour {

    public static ControlButton instance;
    public Image signImage;
    public Text levelInfoText;
    public GameObject control;
    public GameObject levelInfo;

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Puts the controls at rest when a level ends.
    /// </summary>
    public void Reset() {
        Steering.wheelAngle = 0;
    }
}

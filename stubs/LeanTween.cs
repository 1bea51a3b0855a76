// Stand-in for the LeanTween tweening library: the calls src/ makes, tweened for real, advanced each frame by a
// MonoBehaviour of its own.
using System.Collections.Generic;
using UnityEngine;

public class LTDescr {
    internal Transform target;
    internal Vector3 from, to;
    internal bool rotate, clamp, pingPong;
    internal float time, passed;

    public LTDescr setLoopClamp() { clamp = true; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    // No time scale here, so estimated and scaled time are the same.
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { return this; }

    // Returns false once a tween without a loop has ended.
    internal bool Advance(float deltaTime) {
        passed += deltaTime;
        float ratio = passed / time;
        if (clamp) ratio %= 1;
        else if (pingPong) ratio = 1 - System.Math.Abs(ratio % 2 - 1);
        Vector3 value = from + (to - from) * System.Math.Min(ratio, 1);
        if (rotate) target.eulerAngles = value;
        else target.localScale = value;
        return clamp || pingPong || ratio < 1;
    }
}

public class LeanTween : MonoBehaviour {
    static List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween runner;

    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time) {
        Vector3 from = gameObject.transform.eulerAngles;
        return Add(new LTDescr { target = gameObject.transform, from = from, to = from + axis * add, rotate = true, time = time });
    }

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time) {
        return Add(new LTDescr { target = rectTransform, from = rectTransform.localScale, to = to, time = time });
    }

    static LTDescr Add(LTDescr tween) {
        if (runner == null) runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        tweens.Add(tween);
        return tween;
    }

    void Update() {
        tweens.RemoveAll(tween => tween.target == null || !tween.Advance(Time.deltaTime));
    }

    void OnDestroy() {
        tweens.Clear();
    }
}

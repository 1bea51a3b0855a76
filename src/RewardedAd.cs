/*
 * Hides this object when offline or ads are removed, otherwise shows it.
 */
using UnityEngine;
public class RewardedAd : MonoBehaviour {
    void Start () {
        if (Application.internetReachability == NetworkReachability.NotReachable || MainMenu.isRemovedAds )
            this.gameObject.SetActive(false);
        else
            this.gameObject.SetActive(true);
    }
}

// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): an ad service, not rebuilt. No network: a load
// makes an ad loaded, an interstitial's Show logs that it showed, and the rewarded video's Show rewards the viewer
// once, as one who watched to the end.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
    public class AdRequest {
        public class Builder {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    public class InterstitialAd {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() => loaded;
        public void Show() { loaded = false; Debug.Log("Interstitial ad shown"); }
        public void Destroy() { loaded = false; }
    }

    public class RewardBasedVideoAd {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        bool loaded;
        public event EventHandler<Reward> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }
        public bool IsLoaded() => loaded;
        public void Show() {
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}

// Stand-in for the Google Mobile Ads (AdMob) plugin. A plain local stand-in (no network, no ads):
// an interstitial loads at once and Show is only logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> AdLoaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show() { Debug.Log("Interstitial shown"); }

        public void Destroy() { loaded = false; }

        public override string ToString() { return "InterstitialAd " + adUnitId; }
    }
}

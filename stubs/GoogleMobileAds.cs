// Stand-in for Google Mobile Ads (GoogleMobileAds.Api). No ad is fetched: a load makes the ad
// ready, Show uses it up, and what is shown goes to Host.Records.
using UnityEngine;

namespace GoogleMobileAds.Api {
    public static class MobileAds {
        public static void Initialize(string appId) { Host.Record("Mobile ads started"); }
    }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class InterstitialAd {
        private bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) {
            this.loaded = true;
            Host.Record("Interstitial loaded");
        }

        public bool IsLoaded() { return this.loaded; }

        public void Show() {
            if (!this.loaded) return;
            this.loaded = false;
            Host.Record("Interstitial shown");
        }
    }

    public class BannerView {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { Host.Record("Banner shown"); }
        public void Hide() { Host.Record("Banner hidden"); }
        public void Destroy() { Host.Record("Banner destroyed"); }
    }
}

using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
    public static AdManager instance;
    public static int numberAdplayed = 0;

    InterstitialAd interstitial;
    BannerView bannerView;

    public string bannerID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public string videoID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";

    public string bannerIDIOS = "YOUR_IOS_BANNER_AD_UNIT_ID";
    public string videoIDIOS = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";


    // Main start
    public void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this);

        // The interstitial is built from the Android ID; the iOS IDs are not read here.
        interstitial = new InterstitialAd(videoID);
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);
        RequestInterstitial();
    }

    public void ShowBannerAd() {
        // Each call destroys the previous banner and creates a new one, so HideBannerAd reaches the
        // only banner.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(bannerID, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    // Method to view a video ad every now and then
    public void ShowVideoAd() {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
        // Queues a fresh load half a second later whether or not an ad was shown, so the next call
        // has a chance to find one ready.
        Invoke("RequestInterstitial", 0.5f);
    }

    // Method to load ad into phone
    private void RequestInterstitial() {
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    // Method to view a video ad every now and then
    public void PlayUnityVideoAd() {
        if (Advertisement.IsReady()) {
            Advertisement.Show();
            // Counts only ads that were actually ready and shown.
            numberAdplayed++;
        }
    }

    public void HideBannerAd() {
        // Throws if ShowBannerAd has not run first, since bannerView is assigned only there.
        bannerView.Hide();
    }

}

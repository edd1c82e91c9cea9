using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Picks an ad network per request from server-set preference lists and recaches after each
/// attempt. Rewarded completions are forwarded through OnRewardedVideoCompleted.
/// </summary>
public class AdsManager : MonoBehaviour, IRevMobListener
{
    public enum AdsType
    {
        Banner,
        Interstitial,
        RewardedVideo,
    }

    /// <summary>
    /// Subscribers receive the reward amount. Both Chartboost and Unity Ads completions pass 80.
    /// </summary>
    public static System.Action<int> OnRewardedVideoCompleted;

    [Header("Android Ad Settings")]

    public string admobBannerAndroid = "<BannerID_Android>";
    public string admobInterstitialAndroid = "<IntersitialID_Android>";
    public string unityAdsAndroid = "<UnityAdsID_Android>";

    public string chartboostAppIdAndroid = "<ChartboostID_Android>";
    public string chartboostSignatureAndroid = "<ChartBoostSgnature_Android>";

    public string revmobAndroid = "<RevmobID_Android>";

    [Header("iOS Ad Settings")]

    public string admobBannerIOS = "<BannerID_IOS>";
    public string admobInterstitialIOS = "<IntersitialID_IOS>";
    public string unityAdsIOS = "<UnityAdsID_IOS>";

    public string chartboostAppIdIOS = "<ChartboostID_IOS>";
    public string chartboostSignatureIOS = "<ChartBoostSgnature_IOS>";

    public string revmobiOS = "<RevmobID_IOS>";

    private static AdsManager _instance;

#pragma warning disable 414
    private BannerView bannerView;
    private InterstitialAd interstitial; 

    private RevMob revmob;
    private RevMobFullscreen revmobFullScreen;
    private bool isRevmobFullScreenReady = false;

    private string admobBanner;
    private string admobInterstitial;
    private string unityAds;
    private string phToken;
    private string phSecret;

    public bool ShouldShowCrossPromo = false;

    private int _moreGamesBadgeCount = -1;
#pragma warning restore 414

    void Start()
    {
        // Only the first instance is stored in _instance and kept across scene loads; a later
        // copy destroys itself before it starts any SDK.
        if (_instance == null)
        {
            _instance = this;

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }

        CacheCrossPromoInterstitial();

        // RevMob is given this object's name as the receiver for its callbacks.
        revmob = RevMob.Start(new Dictionary<string, string> (){
            {"Android", revmobAndroid},
            {"IOS", revmobiOS}
        }
        , gameObject.name);

#if UNITY_ANDROID
        admobBanner = admobBannerAndroid;
        admobInterstitial = admobInterstitialAndroid;
        unityAds = unityAdsAndroid;
#else
        admobBanner = admobBannerIOS;
        admobInterstitial = admobInterstitialIOS;
        unityAds = unityAdsIOS;
#endif

        if (UnityEngine.Advertisements.Advertisement.isSupported)
        {
            UnityEngine.Advertisements.Advertisement.Initialize(unityAds);
        }

        // Preloads an AdMob interstitial so the first ShowInterstitialAds call can find one
        // loaded.
        interstitial = new InterstitialAd(admobInterstitial);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);

        Prime31.Chartboost.init(chartboostAppIdAndroid, chartboostSignatureAndroid, chartboostAppIdIOS, chartboostSignatureIOS, true);

        // Everything is cached under location "None". The has/show calls use the same name, so
        // they must stay in step.
        Prime31.Chartboost.cacheInterstitial("None");
        Prime31.Chartboost.cacheRewardedVideo("None");

        Prime31.Chartboost.cacheMoreApps("None");
    }

    public void DestoryBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
            bannerView.Destroy();
        }
    }

    void OnEnable()
    {
        Prime31.Chartboost.didCompleteRewardedVideoEvent += didCompleteRewardedVideoEvent;
        Prime31.Chartboost.didFinishRewardedVideoEvent += HandleDidFinishRewardedVideoEvent;
    }

    void OnDisable()
    {
        Prime31.Chartboost.didCompleteRewardedVideoEvent -= didCompleteRewardedVideoEvent;
        Prime31.Chartboost.didFinishRewardedVideoEvent -= HandleDidFinishRewardedVideoEvent;
    }

    #region Intersitial Ads Methods

    public void ShowInterstitialAds()
    {
    	// Nothing is shown when "noads" is 1 or the device is offline.
    	if(PlayerPrefs.GetInt("noads",0) == 1 || !ServerData.SharedInstance.isInternetAvailable)
        	return;

        bool isAdPlayed = false;

        // Networks are tried in server order. The loop stops at the first one that starts an ad.
        for (int i = 0; ((i < ServerData.SharedInstance.interstitialPreference.Count) && !isAdPlayed); i++)
        {
            switch(ServerData.SharedInstance.interstitialPreference[i+1])
            {
                case AdsSDK.ADMOB:
                    if (interstitial.IsLoaded())
                    {
                        interstitial.Show();
                        isAdPlayed = true;
                    }
                    break;
                case AdsSDK.REVMOB:
                    // RevMob is ready only after AdDidReceive reports "Fullscreen". The flag is
                    // cleared when used, so each received ad is shown at most once.
                    if (isRevmobFullScreenReady)
                    {
                        revmob.ShowFullscreen();
                        isRevmobFullScreenReady = false;
                        isAdPlayed = true;
                    }
                    if(revmob != null)
                    {
                        revmobFullScreen = revmob.CreateFullscreen();
                    }
                    break;
                case AdsSDK.CHARTBOOST:
                    if (Prime31.Chartboost.hasCachedInterstitial("None"))
                    {
                        Prime31.Chartboost.showInterstitial("None");
                        isAdPlayed = true;
                    }
                    break;
                default:
                    break;
            }
        }

        // Whether or not an ad played, a new AdMob request and a Chartboost recache are made so
        // the next call has ads ready.
        interstitial = new InterstitialAd(admobInterstitial);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);

        Prime31.Chartboost.cacheInterstitial("None");

        if(revmob != null)
        {
            revmobFullScreen = revmob.CreateFullscreen();
        }
    }

    public void ShowMoreGames()
    {
        Prime31.Chartboost.showMoreApps("None");
        Prime31.Chartboost.cacheMoreApps("None");
    }

    #endregion

	void OnLevelWasLoaded(int level)
	{
		// The cross-promo ad shows at most once per request, on loading scene index 1, because the
		// flag is cleared.
		if(level == 1 && ShouldShowCrossPromo)
		{
			ShowCrossPromoInterstitial();
			ShouldShowCrossPromo = false;
		}
	}

    #region Rewarded Video

    /// <summary>
    /// The Chartboost branch here uses the interstitial cache, not the rewarded one. If no video
    /// network plays, this falls back to ShowInterstitialAds.
    /// </summary>
    public void ShowVideoInterstitialAds()
    {
		if(PlayerPrefs.GetInt("noads",0) == 1 || !ServerData.SharedInstance.isInternetAvailable)
			return;

        bool isAdPlayed = false;

        for (int i = 0; ((i < ServerData.SharedInstance.videoPreference.Count) && !isAdPlayed); i++)
        {
            switch(ServerData.SharedInstance.videoPreference[i+1])
            {
                case AdsSDK.CHARTBOOST:
                    if (Prime31.Chartboost.hasCachedInterstitial("None"))
                    {
                        Prime31.Chartboost.showInterstitial("None");
                        isAdPlayed = true;
                    }
                    break;
                case AdsSDK.UNITY_ADS:
                    if (UnityEngine.Advertisements.Advertisement.IsReady())
                     {
                        UnityEngine.Advertisements.Advertisement.Show();
                        isAdPlayed = true;
                     }
                    break;
                default:
                    break;
            }
        }

        Prime31.Chartboost.cacheInterstitial("None");

        if(!isAdPlayed)
        {
            ShowInterstitialAds();
        }
    }

    /// <summary>
    /// Returns only whether an ad started. The reward arrives later through the completion
    /// callbacks. Unlike the interstitial paths, neither "noads" nor connectivity is checked.
    /// </summary>
    public bool ShowVideoAds()
    {
        Analytics.SharedInstance.AdRequested(AdsType.RewardedVideo, string.Empty);

        bool isAdPlayed = false;

        for (int i = 0; ((i < ServerData.SharedInstance.rewardedVideoPreference.Count) && !isAdPlayed); i++)
        {
            switch(ServerData.SharedInstance.rewardedVideoPreference[i+1])
            {
                case AdsSDK.CHARTBOOST:
                    if (Prime31.Chartboost.hasCachedRewardedVideo("None"))
                    {
                        Prime31.Chartboost.showRewardedVideo("None");
                        isAdPlayed = true;
                    }
                    break;
                case AdsSDK.UNITY_ADS:
                    if (UnityEngine.Advertisements.Advertisement.IsReady())
                     {
                        UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions();
                        // The Unity Ads outcome arrives in HandleShowResult for placement
                        // "rewardedVideoZone".
                        options.resultCallback = HandleShowResult;

                        UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", options);
                        isAdPlayed = true;
                     }
                    break;
                default:
                    break;
            }
        }

        Prime31.Chartboost.cacheRewardedVideo("None");

        return isAdPlayed;
    }

    #endregion

    #region Custom Public Methods

    public static AdsManager Instance
    {
        get
        {
            return _instance;
        }
    }


    #region RevMob Ads

    #region Interstitial Ads

    public void CacheCrossPromoInterstitial()
    {
		if(PlayerPrefs.GetInt("noads",0) == 1 || !ServerData.SharedInstance.isInternetAvailable)
        	return;

        CrossPromoAdController.Instance.CacheInterstitial();
    }

	public void ShowCrossPromoInterstitial()
	{
		if(PlayerPrefs.GetInt("noads",0) == 1 || !ServerData.SharedInstance.isInternetAvailable)
			return;

        if (CrossPromoAdController.Instance.HasCachedInterstitial())
        {
            // FindObjectOfType returns null when no UIRoot exists, so a UIRoot must be present.
            // Every direct child of it is hidden before the ad.
            foreach (Transform child in FindObjectOfType<UIRoot>().transform)
            {
                NGUITools.SetActive(child.gameObject, false);
            }

            CrossPromoAdController.Instance.ShowInterstitial();
        }

        CacheCrossPromoInterstitial();
	}

    #endregion

    #endregion

    public void VideoWatchedCompletely(int reward)
    {
        // With no subscribers the reward is dropped.
        if (OnRewardedVideoCompleted != null)
        {
            OnRewardedVideoCompleted(reward);
        }
    }

    #endregion

    #region Callbacks

    #region Chartboost Event Handlers

    void didCompleteRewardedVideoEvent(int reward)
    {
        // Time scale is set back to 1. The reward is fixed at 80, and Chartboost's reward argument
        // is ignored.
        Time.timeScale = 1;

        VideoWatchedCompletely(80);

        Analytics.SharedInstance.AdShown(AdsManager.AdsType.RewardedVideo, "Chartboost");
    }

    void HandleDidFinishRewardedVideoEvent(string arg1, string arg2)
    {
        // This also restores time scale when a video finishes, which covers cases where no
        // completion event fires.
        Time.timeScale = 1;
    }

    #endregion

    #region Unity Ads
    private void HandleShowResult (UnityEngine.Advertisements.ShowResult result)
    {
        // Time scale is restored for every result. Only Finished grants the 80 reward and logs the
        // ad as shown.
        Time.timeScale = 1;

        switch (result)
        {
        case UnityEngine.Advertisements.ShowResult.Finished:
            VideoWatchedCompletely(80);
            Analytics.SharedInstance.AdShown(AdsManager.AdsType.RewardedVideo, "UnityAds");
            break;
        case UnityEngine.Advertisements.ShowResult.Skipped:
            Debug.LogWarning ("Video was skipped.");
            break;
        case UnityEngine.Advertisements.ShowResult.Failed:
            Debug.LogError ("Video failed to show.");
            break;
        }
    }
    #endregion

    #region RevMobListeners

    public void SessionIsStarted()
    {
        Debug.Log("Session started.");
    }

    public void SessionNotStarted(string revMobAdType)
    {
        Debug.Log("Session not started.");
    }

    public void AdDidReceive(string revMobAdType)
    {
        // Only the "Fullscreen" type marks a RevMob interstitial ready for ShowInterstitialAds.
        if(revMobAdType.Equals("Fullscreen"))
        {
            isRevmobFullScreenReady = true;
        }
        Debug.Log("Ad did receive. : " + revMobAdType);
    }

    public void AdDidFail(string revMobAdType)
    {
         Debug.Log("Ad did fail.");
    }

    public void AdDisplayed(string revMobAdType)
    {

    }

    public void UserClickedInTheAd(string revMobAdType)
    {
    }

    public void UserClosedTheAd(string revMobAdType)
    {
    }

    public void RewardedVideoLoaded()
    {
    }
    public void RewardedVideoNotCompletelyLoaded()
    {
    }
    public void RewardedVideoStarted()
    {
    }

    public void RewardedVideoFinished() 
    {
    }

    public void RewardedVideoCompleted() 
    {
    }

    public void RewardedPreRollDisplayed()
    {

    }

    public void VideoLoaded()
    {
    }

    public void VideoNotCompletelyLoaded()
    {
    }
    public void VideoStarted()
    {
    }

    public void VideoFinished() 
    {
    } 

    #endregion
    #endregion
}

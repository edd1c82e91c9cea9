/*
 * Drives the game's ad code through the Play harness and checks what it prints and stores. It
 * covers which network answers interstitial, video and rewarded requests in the order kept in
 * ServerData's preference maps, the cross-promo masked slots, interstitial and banner, analytics
 * event text, and the rate-us dialog. Tests share the singletons ServerData.SharedInstance,
 * AdsManager.Instance and CrossPromoAdController.Instance and rewrite the preference maps with
 * Prefer, so each expectation follows from the order the test sets. OfflineAdsTests gives the Play
 * constructor a missing JSON path and checks that nothing is shown and the empty cross-promo slots
 * still behave.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : Play
{
	static ServerData Server { get { return ServerData.SharedInstance; } }
	static AdsManager Ads { get { return AdsManager.Instance; } }
	static CrossPromoAdController CrossPromo { get { return CrossPromoAdController.Instance; } }
	/// <summary>
	/// Replaces the map's contents with keys starting at 1 in the given order: Prefer(list, REVMOB,
	/// CHARTBOOST) leaves {1: REVMOB, 2: CHARTBOOST}, and with no networks given the map is left
	/// empty.
	/// </summary>
	static void Prefer(Dictionary<int, AdsSDK> list, params AdsSDK[] order)
	{
		list.Clear();
		for (int i = 0; i < order.Length; i++) list[i + 1] = order[i];
	}
	static int ShownAds() { return Server.crossPromoAds.Count(a => a.isShown); }
	/// <summary>
	/// Reads the Text on the slot's "Name" child, found by the path "slot/Name".
	/// </summary>
	static string Name(string slot) { return Find(slot + "/Name").GetComponent<UnityEngine.UI.Text>().text; }
	/// <summary>
	/// Throws if the object has no Image or the Image has no sprite, which would fail the test
	/// rather than compare names.
	/// </summary>
	static string Sprite(string name) { return Find(name).GetComponent<UnityEngine.UI.Image>().sprite.name; }

	[Fact]
	public void InterstitialShowsTheFirstReadyNetworkInTheServersOrderThenRecaches()
	{
		Run("wait 3");
		Prefer(Server.interstitialPreference, AdsSDK.REVMOB, AdsSDK.CHARTBOOST, AdsSDK.ADMOB);
		// RevMob is first in the order, yet the first call shows Chartboost and the second shows
		// RevMob, so this call skips RevMob and stops at Chartboost before reaching AdMob.
		Ads.ShowInterstitialAds();
		Assert.Contains("Chartboost: interstitial shown at None", Output);
		Assert.DoesNotContain("AdMob", Output);
		// Later checks look only at text printed after this point, so a second Chartboost line
		// proves Chartboost showed again rather than matching the first one.
		int from = Output.Length;
		Ads.ShowInterstitialAds();
		Assert.Contains("RevMob: fullscreen shown", Output.Substring(from));
		Prefer(Server.interstitialPreference, AdsSDK.CHARTBOOST, AdsSDK.ADMOB);
		Ads.ShowInterstitialAds();
		Assert.Contains("Chartboost: interstitial shown at None", Output.Substring(from));
	}

	[Fact]
	public void NoInterstitialIsTriedWithNoAds()
	{
		Run("wait 3");
		PlayerPrefs.SetInt("noads", 1);
		Ads.ShowInterstitialAds();
		Ads.ShowVideoInterstitialAds();
		// The leading space makes this match any "<network> ... shown" line.
		Assert.DoesNotContain(" shown", Output);
	}

	[Fact]
	public void VideoInterstitialPlaysInTheServersOrderAndFallsBackToAnInterstitial()
	{
		Run("wait 3");
		Ads.ShowVideoInterstitialAds();
		Assert.Contains("Unity Ads: video shown", Output);
		Prefer(Server.videoPreference, AdsSDK.CHARTBOOST, AdsSDK.UNITY_ADS);
		Ads.ShowVideoInterstitialAds();
		Assert.Contains("Chartboost: interstitial shown at None", Output);
		// With an empty video order, the expected AdMob interstitial shows the fallback from video
		// to interstitial.
		Prefer(Server.videoPreference);
		Ads.ShowVideoInterstitialAds();
		Assert.Contains("AdMob: interstitial shown", Output);
	}

	[Fact]
	public void RewardedVideoGivesEightyRestoresTimeAndReportsTheVendor()
	{
		Run("wait 3");
		var rewards = new List<int>();
		AdsManager.OnRewardedVideoCompleted += rewards.Add;
		// Time is stopped before the ad so the assertion after it shows that the reward path sets
		// timeScale back to 1.
		Time.timeScale = 0;
		Assert.True(Ads.ShowVideoAds());
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Analytics: AdRequested {RewardedVideo: , Target Platform: Android}", Output);
		Assert.Contains("Analytics: Ads {RewardedVideo: Chartboost, Target Platform: Android}", Output);
		Prefer(Server.rewardedVideoPreference, AdsSDK.UNITY_ADS);
		Assert.True(Ads.ShowVideoAds());
		Assert.Contains("Analytics: Ads {RewardedVideo: UnityAds, Target Platform: Android}", Output);
		Assert.Equal(new[] { 80, 80 }, rewards);
		// The handler added to the static event is still subscribed after loading Splash, so the
		// third reward lands in the same list.
		Run("load Splash", "wait 3");
		Prefer(Server.rewardedVideoPreference, AdsSDK.CHARTBOOST);
		Assert.True(Ads.ShowVideoAds());
		Assert.Equal(new[] { 80, 80, 80 }, rewards);
	}

	[Fact]
	public void SkippedOrFailedUnityVideoGivesNothingAndNoPlayingNetworkReportsFalse()
	{
		Run("wait 3");
		var rewards = new List<int>();
		AdsManager.OnRewardedVideoCompleted += rewards.Add;
		Time.timeScale = 0;
		// HandleShowResult is sent directly with Skipped and then Failed, giving neither an 80
		// reward nor a paused game.
		Find("AdsManager").SendMessage("HandleShowResult", ShowResult.Skipped);
		Find("AdsManager").SendMessage("HandleShowResult", ShowResult.Failed);
		Assert.Empty(rewards);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Warning: Video was skipped.", Output);
		Prefer(Server.rewardedVideoPreference);
		Assert.False(Ads.ShowVideoAds());
	}

	[Fact]
	public void MaskedSlotsGetDifferentAdsAndAClickOpensItsUrlAndRefillsOnlyThatSlot()
	{
		Run("wait 3", "tap 50 518");
		string[] names = { Name("Masked0"), Name("Masked1"), Name("Masked2") };
		Assert.Equal(3, names.Distinct().Count());
		Run("wait 0.1");
		// Single fails unless exactly one ad's masked image file name, without extension, matches
		// the sprite in slot 1, and that ad must be the one named in the slot.
		Assert.Equal(names[1], Server.crossPromoAds.Single(a => Sprite("Masked1/Image") == System.IO.Path.GetFileNameWithoutExtension(a.maskedImage)).name);
		Run("tap 50 518");
		int shown = ShownAds();
		CrossPromoAdModel clicked = Server.crossPromoAds.Single(a => a.name == Name("Masked1"));
		Find("Masked1").SendMessage("OnClickAd");
		Assert.Contains("Open URL: " + clicked.androidURL, Output);
		Assert.Equal(Server.crossPromoAds.First(a => a.isShown && a.name == Name("Masked1")).name, Name("Masked1"));
		// The count of ads marked shown is the same before and after the click, so the refill of
		// that slot leaves the total unchanged.
		Assert.Equal(shown, ShownAds());
	}

	[Fact]
	public void CrossPromoInterstitialIsCachedOnceDownloadedThenShownOverTheHiddenMenu()
	{
		ToMainMenu();
		Run("tap 50 718");
		Assert.Single(Engine.Live().Where(g => g.name == "InterstitialLandscape(Clone)"));
		Assert.Equal(1, ShownAds());
		Run("wait 0.1");
		Assert.True(CrossPromo.HasCachedInterstitial());
		Ads.ShowCrossPromoInterstitial();
		Assert.False(Active("MainMenu"));
		Assert.True(Active("InterstitialLandscape(Clone)/Close") && Active("InterstitialLandscape(Clone)/Image"));
		Assert.Equal("ad1-interstitial", Sprite("InterstitialLandscape(Clone)/Image"));
		GameObject shownAd = Find("InterstitialLandscape(Clone)");
		shownAd.SendMessage("OnClickAd");
		Assert.Contains("Open URL: " + Server.crossPromoAds[0].androidURL, Output);
		Assert.True(Active("MainMenu"));
		// Assert.Null would fail here because the reference is still set; the stub's == treats a
		// destroyed object as null, so this checks the ad was destroyed.
		Assert.True(shownAd == null);
	}

	[Fact]
	public void CrossPromoCloseButtonBringsTheMenuBackWithoutTheStore()
	{
		ToMainMenu();
		Run("wait 0.1");
		Ads.ShowCrossPromoInterstitial();
		Assert.False(Active("MainMenu"));
		// Several clones may exist, so the one on screen is picked by its first child being
		// active.
		GameObject shownAd = Engine.Live().First(g => g.name == "InterstitialLandscape(Clone)" && g.transform.GetChild(0).gameObject.activeSelf);
		int from = Output.Length;
		shownAd.SendMessage("OnCrossClicked");
		Assert.DoesNotContain("Open URL", Output.Substring(from));
		Assert.True(Active("MainMenu"));
		Assert.True(shownAd == null);
	}

	[Fact]
	public void LoadingTheMenuShowsACachedCrossPromoAndCachesTheNext()
	{
		Run("wait 3", "wait 0.1");
		Assert.True(CrossPromo.HasCachedInterstitial());
		Ads.ShouldShowCrossPromo = true;
		Run("load Menu", "wait 0.1");
		Assert.False(Ads.ShouldShowCrossPromo);
		Assert.True(CrossPromo.HasCachedInterstitial());
		// Two ads count as shown after the load: the one cached earlier and shown on the menu, and
		// the next one cached.
		Assert.Equal(2, ShownAds());
	}

	[Fact]
	public void AFailedImageDownloadKeepsTheSilhouetteAndCachesNothing()
	{
		Run("wait 3");
		// Every image URL is pointed at a missing file before both caches are rebuilt, so no
		// download can succeed.
		Server.crossPromoAds.ForEach(a => { a.interstitialImage = a.maskedImage = "file://server/gone.png"; });
		CrossPromo.CacheInterstitial();
		CrossPromo.FetchCrossPromos();
		string said = Run("wait 0.2");
		Assert.Contains("Error : Couldn't open file", said);
		Assert.False(CrossPromo.HasCachedInterstitial());
		Assert.Equal("Interstitial/silhouette-landscape", Sprite("InterstitialLandscape(Clone)/Image"));
		Assert.Equal("Masked/silhouette", Sprite("Masked0/Image"));
	}

	[Fact]
	public void BannerShowsThePlaceholderThenTheBannerImageAndAClickOpensItsUrl()
	{
		Run("wait 3", "wait 0.1");
		Assert.Equal("Ads/CrossPromo", Sprite("Banner/Image"));
		CrossPromoAdModel ad = Server.GetSingleCrossPromoAd();
		Find("Banner").GetComponent<CrossPromoBannerAdView>().SetAdData(ad);
		Run("wait 0.1");
		Assert.Equal(System.IO.Path.GetFileNameWithoutExtension(ad.bannerImage), Sprite("Banner/Image"));
		Assert.Contains("Open URL: " + ad.androidURL, Run("press Banner OnClickAd"));
		// Clicking the banner opens the ad's URL but does not mark the ad as shown.
		Assert.False(ad.isShown);
	}

	[Fact]
	public void AnalyticsEventsCarryTheValuesTheCodeGives()
	{
		Analytics a = Analytics.SharedInstance;
		a.AdShown(AdsManager.AdsType.Banner, "AdMob");
		a.AdRequested(AdsManager.AdsType.Interstitial, "RevMob");
		a.UserRateTheApp();
		a.NewItemUnlocked(3);
		a.OwnCustomEvent("Level", "Reached", 4);
		// Each expected line is the exact text the Analytics methods above print, including the
		// platform suffix and the level value 4.
		foreach (string e in new[] { "Ads {Banner: AdMob, Target Platform: Android}", "AdRequested {Interstitial: RevMob, Target Platform: Android}",
			"RateUS {isRated: True}", "Item Unlocked {Item: 3, Target Platform: Android}", "Level {Reached: 4}" })
			Assert.Contains("Analytics: " + e, Output);
	}

	[Fact]
	public void RateUsYesStoresRatedAndOpensThePlayStoreAndNoStoresNothing()
	{
		Assert.Contains("Popup: Do you like the game?", Run("press RateUs ShowRateUs"));
		Assert.Contains("User Tapped Cancel Rate App!!!", Run("dialog no"));
		// Declining leaves Rated at 0, which GetInt also gives for a key that was never set.
		Assert.Equal(0, PlayerPrefs.GetInt("Rated"));
		string said = Run("press RateUs ShowRateUs", "dialog yes");
		Assert.Contains("Analytics: RateUS {isRated: True}", said);
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.junglerun", said);
		Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
	}
}

public class OfflineAdsTests : Play
{
	/// <summary>
	/// The missing server file leaves the game with no ad data for every test in this class.
	/// </summary>
	public OfflineAdsTests() : base("file://server/missing.json") { }

	[Fact]
	public void OfflineNoInterstitialOrCrossPromoIsTried()
	{
		Run("wait 3");
		AdsManager.Instance.ShowInterstitialAds();
		AdsManager.Instance.ShowCrossPromoInterstitial();
		Assert.DoesNotContain(" shown", Output);
		Assert.Null(Find("InterstitialLandscape(Clone)"));
	}

	[Fact]
	public void WithNoAdLeftMaskedHooksEverySlotAndCloseRemovesTheEmptyInterstitial()
	{
		ToMainMenu();
		Run("tap 50 518", "tap 50 718", "tap 50 618");
		foreach (string slot in new[] { "Masked0", "Masked1", "Masked2" })
			Assert.NotNull(Find(slot).GetComponent<CrossPromoMaskedAdView>().RefreshCrossAd);
		GameObject shownAd = Find("InterstitialLandscape(Clone)");
		// The menu is hidden by hand first, so seeing it active again proves that closing the
		// empty interstitial restores it.
		Find("MainMenu").SetActive(false);
		shownAd.SendMessage("OnCrossClicked");
		Assert.True(Active("MainMenu"));
		Assert.True(shownAd == null);
	}
}

// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, AdMob): an interstitial is loaded after
// LoadAd and until shown; nothing is fetched from a network.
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
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			UnityEngine.Engine.Print("AdMob: interstitial shown (" + adUnitId + ")");
		}
	}

	public class BannerView
	{
		public void Hide() { UnityEngine.Engine.Print("AdMob: banner hidden"); }
		public void Destroy() { UnityEngine.Engine.Print("AdMob: banner destroyed"); }
	}
}

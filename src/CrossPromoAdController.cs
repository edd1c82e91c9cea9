/*
 * Keeps one persistent controller that fills the masked ad slots and manages a single interstitial
 * view. FetchCrossPromos gives each slot an ad from ServerData and subscribes to its refresh
 * event, so a clicked slot gets a new ad by index. CacheInterstitial builds a view from a resource
 * prefab, whose download and display events set and clear isCachedInterstitial; ShowInterstitial
 * acts only once a view exists.
 */
using UnityEngine;

public class CrossPromoAdController : MonoBehaviour {


	[SerializeField]
	private CrossPromoMaskedAdView[] adsList;

	public static CrossPromoAdController Instance;


	GameObject interstitial;
	CrossPromoAdModel interstitialModel;
	bool isCachedInterstitial;

	void Start () 
	{
		// The first instance to start becomes Instance and survives scene loads, and any later
		// copy destroys itself at once.
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad (this.gameObject);
		}
		else
		{
			DestroyImmediate (this.gameObject);
		}
	}

	public DeviceOrientation GetDeviceOrientation()
	{
		return Input.deviceOrientation;
	}
	/// <summary>
	/// RefreshCrossPromo is hooked once per slot, however often this is called.
	/// </summary>
	public void FetchCrossPromos()
	{
		for (int i = 0; i < adsList.Length; i++) 
		{
			adsList [ i ].SetAdData(ServerData.SharedInstance.GetSingleCrossPromoAd());
			adsList[i].RefreshCrossAd -= RefreshCrossPromo;
			adsList[i].RefreshCrossAd += RefreshCrossPromo;
		}
	}

	void RefreshCrossPromo(int index)
	{
		// The index is the slot's serialized adIndex, so each slot's adIndex must equal its
		// position in adsList for the right slot to refresh.
		adsList[ index ].SetAdData(ServerData.SharedInstance.GetSingleCrossPromoAd());
	}

	/// <summary>
	/// Requires a scene object tagged CrossPromoInterstitial to parent the new view. Calling again
	/// removes the earlier view and releases its ad.
	/// </summary>
	public void CacheInterstitial()
	{
		if (interstitial != null)
		{
			if (interstitialModel != null)
			{
				interstitialModel.isShown = false;
			}
			DestroyImmediate (interstitial);
			isCachedInterstitial = false;
		}

		CrossPromoAdModel model = ServerData.SharedInstance.GetSingleCrossPromoAd ();
		interstitialModel = model;

		if( Screen.orientation == ScreenOrientation.Landscape )
		{
			interstitial = Instantiate (Resources.Load<GameObject> ("Ads/InterstitialLandscape")) as GameObject;
		}
		else
		{
			interstitial = Instantiate (Resources.Load<GameObject> ("Ads/InterstitialLandscape")) as GameObject;
		}

		interstitial.transform.SetParent (GameObject.FindGameObjectWithTag ("CrossPromoInterstitial").transform);
		interstitial.transform.localScale = Vector3.one;

		RectTransform rect = interstitial.GetComponent<RectTransform> ();
		// Zero offsets stretch the view to fill its parent's anchors.
		rect.offsetMin = Vector2.zero;
		rect.offsetMax = Vector2.zero;

		CrossPromoInterstitialAdView view = interstitial.GetComponent<CrossPromoInterstitialAdView> ();
		view.OnInterstitialImageDownloaded += CachedSuccess;
		view.OnInterstitialDisplayed += InterstitialShown;
		view.SetAdData (model);
	}

	public void ShowInterstitial()
	{
		if (interstitial != null) 
		{
			CrossPromoInterstitialAdView view = interstitial.GetComponent<CrossPromoInterstitialAdView> ();
			view.DisplayAd ();
		}
		else
		{
			Debug.Log ("CrossPromoAdController - ShowInterstitial () -> null");
		}
	}

	public bool HasCachedInterstitial()
	{
		// True only between a successful image download and the view being displayed.
		return isCachedInterstitial;
	}

	void CachedSuccess()
	{
		isCachedInterstitial = true;
	}

	void InterstitialShown()
	{
		isCachedInterstitial = false;
		// With the reference cleared, ShowInterstitial only logs until CacheInterstitial is called
		// again.
		interstitial = null;
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Downloads the game's config from dataURL: the ad networks in order of preference (keyed from 1)
/// and the cross-promo ads. Offline, the lists stay empty and the game goes on without ads.
/// </summary>
public class ServerData : MonoBehaviour
{
	public static ServerData SharedInstance;
	public static System.Action OnDataLoaded;

	public string dataURL;
	public bool isInternetAvailable;

	public Dictionary<int, AdsSDK> interstitialPreference = new Dictionary<int, AdsSDK>();
	public Dictionary<int, AdsSDK> videoPreference = new Dictionary<int, AdsSDK>();
	public Dictionary<int, AdsSDK> rewardedVideoPreference = new Dictionary<int, AdsSDK>();
	public List<CrossPromoAdModel> crossPromoAds = new List<CrossPromoAdModel>();

	void Awake()
	{
		if (SharedInstance == null)
		{
			SharedInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public void Init()
	{
		StartCoroutine(DownloadData());
	}

	IEnumerator DownloadData()
	{
		WWW request = new WWW(dataURL);
		yield return request;

		if (request.error != null)
		{
			Debug.LogError("ServerData: " + request.error);
		}
		else
		{
			JsonConvert.PopulateObject(request.text, this);
			isInternetAvailable = true;
		}

		if (OnDataLoaded != null)
		{
			OnDataLoaded();
		}
	}

	/// <summary>
	/// The first ad not shown yet, now marked shown; null when every ad is out.
	/// </summary>
	public CrossPromoAdModel GetSingleCrossPromoAd()
	{
		foreach (CrossPromoAdModel ad in crossPromoAds)
		{
			if (!ad.isShown)
			{
				ad.isShown = true;
				return ad;
			}
		}
		return null;
	}
}

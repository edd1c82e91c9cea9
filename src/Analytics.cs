/*
 * Wraps Unity Analytics in a singleton that lasts across scenes and sends named custom events,
 * each built as a dictionary of keys and values. The first instance starts the SDK with the
 * project id and registers itself, and any later copy destroys itself. Ad events use the ad type
 * as the key and the vendor as the value, and each ad event also carries the target platform.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Cloud.Analytics;

public class Analytics : MonoBehaviour
{

	#region Update these variables before use in project

	private const string projectId = "<UnityCloudProjectId>"; // Go to live ops game analytics set up and take unity cloud id

	#endregion

	/// <summary>
	/// Only the first Awake sets this, and SharedInstance returns null until then, so callers such
	/// as AdsManager need that object to have woken first.
	/// </summary>
	private static Analytics _instance;
	private string deviceType = string.Empty;

	#region Initialiser
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			
			DontDestroyOnLoad(gameObject);

			// The value is fixed to "Android" here whatever the build target, and it is sent as
			// "Target Platform".
			deviceType = "Android";
			UnityAnalytics.StartSDK (projectId);
		} 
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public static Analytics SharedInstance
	{
		get
		{
			return _instance;
		}
	}

	#endregion

	#region Public Methods
	//To be used for new Item Unlock
	public void NewItemUnlocked(int itemName)
	{
		string customEvent = "Item Unlocked";
		var eventData = new Dictionary<string, object>() {
			{ "Item", itemName },
			{ "Target Platform", deviceType }
		};

		UnityAnalytics.CustomEvent(customEvent, eventData); 
	}
	//To be used when an ad is shown
	public void AdShown(AdsManager.AdsType adsType, string vendor)
	{
		var eventData = new Dictionary<string,object>();
		if(adsType == AdsManager.AdsType.Banner)
		{
			eventData.Add("Banner", vendor);
		}
		else if(adsType == AdsManager.AdsType.Interstitial)
		{
			eventData.Add("Interstitial", vendor);
		}
		else if(adsType == AdsManager.AdsType.RewardedVideo)
		{
			eventData.Add("RewardedVideo", vendor);
		}
		// Example: AdRequested(RewardedVideo, "") sends "AdRequested" with RewardedVideo set to ""
		// and Target Platform set to "Android"; an unmatched type sends only the platform.
		eventData ["Target Platform"] = deviceType;
		
		UnityAnalytics.CustomEvent("Ads", eventData); 
	}
	//To be used when an ad is requested
	public void AdRequested(AdsManager.AdsType adsType, string vendor)
	{
		var eventData = new Dictionary<string,object>();
		if(adsType == AdsManager.AdsType.Banner)
		{
			eventData.Add("Banner", vendor);
		}
		else if(adsType == AdsManager.AdsType.Interstitial)
		{
			eventData.Add("Interstitial", vendor);
		}
		else if(adsType == AdsManager.AdsType.RewardedVideo)
		{
			eventData.Add("RewardedVideo", vendor);
		}
		eventData ["Target Platform"] = deviceType;
		
		UnityAnalytics.CustomEvent("AdRequested", eventData); 
	}
	//To be used when someone rates the game
	public void UserRateTheApp()
	{
        string customEvent = "RateUS";
        var eventData = new Dictionary<string, object>() {
			{ "isRated" , true }
		};

        UnityAnalytics.CustomEvent(customEvent, eventData); 
	}

  /// <summary>
  /// Sends one key and value pair under any event name.
  /// </summary>
  public void OwnCustomEvent(string eventName, string key, System.Object value)
	{
        var eventData = new Dictionary<string, object>() {
			{ key , value}
		};

        UnityAnalytics.CustomEvent(eventName, eventData); 
	}

	#endregion
}

using UnityEngine;
using System;
using TheNextFlow.UnityPlugins;   

/// <summary>
/// Rate us.
/// To Use do "RateUs.Instance.ShowRateUs()" anywhere in your game
/// iOSAppID and androidAppID is the actual name of your app
/// </summary>
public class RateUs : MonoBehaviour 
{		
	public  int gameplayNumber;
	public static RateUs _instance;
	public string iOSAppID = "";
	public string androidAppID = "";

	static Action io;

	void Awake()
	{
	    if (_instance == null)
	    {
	      _instance = this;
	      DontDestroyOnLoad(gameObject);
	    }
	    else
	      DestroyImmediate(gameObject);
	}

	public static RateUs Instance 
	{
		get{return _instance;}
	}

	public void ShowRateUs()
	{
		MobileNativePopups.OpenAlertDialog( "Do you like the game?", "If you enjoy playing the game, would you mind taking a moment to rate it, this will not take more than a minute.\nThanks for your support!",
			"Sure!", "No, Thanks. Not this time!",
			()=>{ 
				
				Analytics.SharedInstance.UserRateTheApp();


				PlayerPrefs.SetInt("Rated",1);
				PlayerPrefs.Save();
#if UNITY_ANDROID
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + androidAppID);
#else
				Application.OpenURL("https://itunes.apple.com/us/app/" + iOSAppID);
#endif
			},
			()=>{ Debug.Log("User Tapped Cancel Rate App!!!");
				});
	}		
}

/*
 * Checks the start from Splash: server data read from Host.DataURL, the daily level roll kept in
 * PlayerPrefs, the intro, the main menu and the offline case. Host.Boot restarts the game, and
 * prefs set right after a boot are read once the following wait runs, which lets a test play a
 * second start.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void SplashLoadsServerDataRollsTheDaysLevelsAndLoadsTheMenu()
	{
		Run("wait 0.5");
		float fill = Find("ProgressBar").GetComponent<UnityEngine.UI.Image>().fillAmount;
		// Half a second into the splash the progress bar is partly but not fully filled.
		Assert.InRange(fill, 0.01f, 0.99f);
		string said = Run("wait 2");
		Assert.Contains("Scene loaded: Menu (1)", said);
		Assert.True(ServerData.SharedInstance.isInternetAvailable);
		Assert.Equal(AdsSDK.ADMOB, ServerData.SharedInstance.interstitialPreference[1]);
		Assert.Equal(AdsSDK.UNITY_ADS, ServerData.SharedInstance.videoPreference[1]);
		Assert.Equal(AdsSDK.CHARTBOOST, ServerData.SharedInstance.rewardedVideoPreference[1]);
		// Each LevelN is rolled within its own band of six, 6N to 6N+5; e.g. Level2 falls between
		// 12 and 17.
		for (int i = 0; i < 4; i++) Assert.InRange(PlayerPrefs.GetInt("Level" + i), 6 * i, 6 * i + 5);
		Assert.Equal(DateTime.Now.Date.ToString(), PlayerPrefs.GetString("_Date"));
	}

	[Fact]
	public void LevelsAreKeptOnASecondStartTheSameDayAndRolledOnANewDay()
	{
		// With today's date already stored no roll happens, so the hand-set Level0 of 3 survives.
		PlayerPrefs.SetString("_Date", DateTime.Now.Date.ToString());
		PlayerPrefs.SetInt("Level0", 3);
		Run("wait 1");
		Assert.Equal(3, PlayerPrefs.GetInt("Level0"));

		Host.Boot(null);
		// Yesterday's date forces a new roll; 99 lies outside Level2's 12–17 band, so the range
		// check proves the value was replaced.
		PlayerPrefs.SetString("_Date", DateTime.Now.Date.AddDays(-1).ToString());
		PlayerPrefs.SetInt("Level2", 99);
		Run("wait 1");
		Assert.InRange(PlayerPrefs.GetInt("Level2"), 12, 17);
	}

	[Fact]
	public void ServerDataGetSingleCrossPromoAdHandsOutEachAdOnce()
	{
		Run("wait 1");
		int ads = ServerData.SharedInstance.crossPromoAds.Count;
		var seen = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < ads; i++) Assert.True(seen.Add(ServerData.SharedInstance.GetSingleCrossPromoAd().name));
		// Once every ad has been handed out, a further call returns null.
		Assert.Null(ServerData.SharedInstance.GetSingleCrossPromoAd());
	}

	[Fact]
	public void IntroFliesThroughThePointsWhileTheStoryTypesThenShowsTheMainMenu()
	{
		Run("wait 2");
		Assert.StartsWith("Your Jungle Camp", Text("IntroText"));
		Assert.False(Active("MainMenu"));
		Run("wait 6");
		Assert.StartsWith("Infected Dogs", Text("IntroText"));
		Run("wait 6");
		Assert.StartsWith("Run if you", Text("IntroText"));
		Run("wait 12");
		Assert.True(Active("MainMenu"));
		Assert.Equal("", Text("IntroText"));
		// After the story ends the camera rests at point1's z, compared to one decimal place.
		Assert.Equal(Find("point1").transform.position.z, Camera.main.transform.position.z, 1);
	}

	[Fact]
	public void ATapSkipsTheIntroToTheMainMenu()
	{
		Run("wait 3", "tap 500 400");
		Assert.True(Active("MainMenu"));
		Assert.Equal("", Text("IntroText"));
	}

	[Fact]
	public void MainMenuShowsTheSavedScoresAndOpensItsPages()
	{
		PlayerPrefs.SetInt("cash", 1234);
		PlayerPrefs.SetInt("HighScore", 56);
		PlayerPrefs.SetInt("TotalKills", 7);
		ToMainMenu();
		Assert.Contains("Store: started with com.example.junglerun.weaponpack, com.example.junglerun.gearpack, com.example.junglerun.cash400", Output);
		Assert.Equal(new[] { "1234", "HIGH SCORE: 56", "7" }, new[] { Text("Cash"), Text("HighScore"), Text("Kills") });
		Assert.Contains("Chartboost: more apps shown at None", Run("press MainMenu OnMoreGamesButtonPressed"));
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", Run("press MainMenu OnRateButtonPressed"));
		Assert.DoesNotContain("Scene loaded", Run("press MainMenu OnSettingsButtonPressed", "wait 0.3"));
		// The Settings button waits between 0.3 and 0.5 seconds before loading its scene.
		Assert.Contains("Scene loaded: Settings (5)", Run("wait 0.2"));
	}

	[Fact]
	public void PlayLoadsTheShop()
	{
		ToMainMenu();
		Assert.Contains("Scene loaded: Shop (2)", Run("press MainMenu OnPlayButtonPressed", "wait 0.5"));
	}

	[Fact]
	public void OfflineTheErrorIsLoggedAndTheMenuStillLoads()
	{
		// A missing data file logs the error and clears isInternetAvailable, but the menu still
		// loads.
		Host.DataURL = "file://server/missing.json";
		Host.Boot(null);
		string said = Run("wait 3");
		Assert.Contains("Error: ServerData: Couldn't open file", said);
		Assert.Contains("Scene loaded: Menu (1)", said);
		Assert.False(ServerData.SharedInstance.isInternetAvailable);
	}
}

/*
 * Walks the main shop, weapon shop, accessories shop and settings by pressing their handlers
 * through the host, checking scene loads, PlayerPrefs keys and which buttons are active. Starting
 * cash is chosen so each buying loop ends on an exact remainder. Two tests deactivate and
 * reactivate a shop object to check that the page shown and its Next and Previous buttons survive
 * the toggle.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
	/// <summary>
	/// Menu, then Play, then half a second for the Shop scene to load.
	/// </summary>
	void ToShop() { ToMainMenu(); Run("press MainMenu OnPlayButtonPressed", "wait 0.5"); }

	[Fact]
	public void ShopGivesAThousandWhenCashIsOutAndTriesAnInterstitial()
	{
		ToShop();
		// Fresh prefs hold no cash, so the shop grants 1000 and shows the gift line.
		Assert.Equal(new[] { "1000", "You got 1000$ as reward" }, new[] { Text("Cash"), Text("Gift") });
		Assert.Equal(1000, PlayerPrefs.GetInt("cash"));
		Assert.Contains("AdMob: interstitial shown", Output);
	}

	[Fact]
	public void ShopGivesNothingWhileThereIsCash()
	{
		PlayerPrefs.SetInt("cash", 300);
		ToShop();
		// With cash already in hand no gift is given and the gift label stays empty.
		Assert.Equal(new[] { "300", "" }, new[] { Text("Cash"), Text("Gift") });
	}

	[Fact]
	public void StartGoesToSettingsUntilASteeringIsChosen()
	{
		ToShop();
		// With no "Movement" pref set, Start sends the player to Settings first.
		Assert.Contains("Scene loaded: Settings (5)", Run("press Shop OnStartPressed", "wait 0.5"));
	}

	[Fact]
	public void StartWithASteeringLoadsGamePlayAndCountsAGameplay()
	{
		// 2 is the touch steering value, as the settings test below shows (1 tilt, 2 touch).
		PlayerPrefs.SetInt("Movement", 2);
		ToShop();
		string said = Run("press Shop OnStartPressed", "wait 0.5");
		Assert.Contains("Analytics: RateUs {IsRated: True}", said);
		Assert.Contains("Scene loaded: GamePlay (6)", said);
		// gameplayNumber begins at 0 in a fresh start, so one Start press gives 1.
		Assert.Equal(1, RateUs.Instance.gameplayNumber);
	}

	[Fact]
	public void ShopButtonsOpenTheShopsAndBackSkipsTheIntro()
	{
		ToShop();
		Assert.Contains("Scene loaded: WeaponShop (3)", Run("press Shop OnWeaponsPressed", "wait 0.5"));
		Assert.Contains("Scene loaded: Shop (2)", Run("press WeaponShop OnBackPressed", "wait 0.5"));
		Assert.Contains("Scene loaded: AccessShop (4)", Run("press Shop OnAccessoriesPressed", "wait 0.5"));
		Assert.Contains("Scene loaded: Shop (2)", Run("press AccessShop OnBackPressed", "wait 0.5"));
		Assert.Contains("Scene loaded: Menu (1)", Run("press Shop OnBackPressed", "wait 0.5"));
		// Back from the shop skips the intro, so this short wait is enough for MainMenu to be
		// active, without the tap ToMainMenu needs.
		Run("wait 0.1");
		Assert.True(Active("MainMenu"));
	}

	[Fact]
	public void WeaponShopPagesThroughTheFourGunsHidingTheButtonsAtTheEnds()
	{
		Open("WeaponShop");
		Assert.False(Active("Previous"));
		// Three Next presses move from the single pistol to the minigun, the last page, where Next
		// hides and Previous shows.
		Run("press WeaponShop OnNextItemPressed", "press WeaponShop OnNextItemPressed", "press WeaponShop OnNextItemPressed");
		Assert.True(Active("minigun") && !Active("rifle") && !Active("Next") && Active("Previous"));
		GameObject shop = Find("WeaponShop");
		shop.SetActive(false);
		shop.SetActive(true);
		Assert.True(Active("minigun") && !Active("Next") && Active("Previous"));
		Run("press WeaponShop OnPreviousItemPressed", "press WeaponShop OnPreviousItemPressed", "press WeaponShop OnPreviousItemPressed");
		Assert.True(Active("singlepistol") && Active("Next") && !Active("Previous"));
	}

	[Fact]
	public void WeaponShopBuysEachGunAtItsPriceThenEquipsIt()
	{
		// 23600 is 2000 + 4000 + 7500 + 10000 plus 100, so buying all four guns leaves 100, which
		// the Cash label checks at the end.
		PlayerPrefs.SetInt("cash", 23600);
		Open("WeaponShop");
		string[] guns = { "SinglePistol", "DoublePistol", "Rifle", "MiniGun" };
		int[] prices = { 2000, 4000, 7500, 10000 };
		int cash = 23600;
		for (int i = 0; i < 4; i++)
		{
			if (i > 0) Run("press WeaponShop OnNextItemPressed");
			// Buttons are named by price, so Buy2000, Buy4000 and so on identify each gun's page.
			Assert.True(Active("Buy" + prices[i]));
			Run("press WeaponShop OnBuy" + guns[i] + "Pressed");
			cash -= prices[i];
			Assert.Equal(cash, PlayerPrefs.GetInt("cash"));
			Assert.True(Active("Equip" + prices[i]) && !Active("Buy" + prices[i]));
			Assert.Contains("Sound: weapon-equip", Run("press WeaponShop OnEquip" + guns[i] + "Pressed"));
			// Equipping the gun at index i stores i + 1 in "weapon", e.g. the rifle at index 2
			// stores 3.
			Assert.Equal(i + 1, PlayerPrefs.GetInt("weapon"));
			Assert.True(Active("Equipped" + prices[i]) && !Active("Equip" + prices[i]));
		}
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "pistol", "doublepistol", "rifle", "minigun" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal("100", Text("Cash"));
	}

	[Fact]
	public void WeaponShopWithTooLittleCashOpensTheInAppMenuUntilClosed()
	{
		PlayerPrefs.SetInt("cash", 7000);
		Open("WeaponShop");
		// Two Next presses reach the rifle at 7500; 7000 is 500 short, so nothing is bought and
		// InAppMenu replaces the rifle view.
		Run("press WeaponShop OnNextItemPressed", "press WeaponShop OnNextItemPressed", "press WeaponShop OnBuyRiflePressed");
		Assert.Equal(7000, PlayerPrefs.GetInt("cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("rifle"));
		Assert.True(Active("InAppMenu") && !Active("rifle"));
		Run("press WeaponShop CloseInAppScreen");
		Assert.True(!Active("InAppMenu") && Active("rifle"));
	}

	[Fact]
	public void AccessoriesShopBuysAndEquipsHelmetVestAndShoes()
	{
		// 20000 − (2000 + 7500 + 10000) leaves 500, checked after the loop.
		PlayerPrefs.SetInt("cash", 20000);
		Open("AccessShop");
		string[] items = { "Helmet", "Vest", "Shoes" }, keys = { "helmat", "jacket", "shoes" };
		int[] prices = { 2000, 7500, 10000 };
		for (int i = 0; i < 3; i++)
		{
			if (i > 0) Run("press AccessShop OnNextItemPressed");
			Run("press AccessShop OnBuy" + items[i] + "Pressed");
			Assert.Equal(1, PlayerPrefs.GetInt(keys[i]));
			Assert.True(Active("Equip" + prices[i]));
			Run("press AccessShop OnEquip" + items[i] + "Pressed");
			Assert.True(Active("Equipped" + prices[i]));
		}
		// "access" gains one letter per equipped item in equip order: h for the helmet, j for the
		// vest, s for the shoes.
		Assert.Equal("hjs", PlayerPrefs.GetString("access"));
		Assert.Equal(500, PlayerPrefs.GetInt("cash"));
		Assert.False(Active("Next"));
		GameObject shop = Find("AccessShop");
		shop.SetActive(false);
		shop.SetActive(true);
		Assert.True(Active("shoes") && !Active("Next") && Active("Previous"));
	}

	[Fact]
	public void AccessoriesShopWithTooLittleCashOpensTheInAppMenu()
	{
		// 1999 is one under the helmet's 2000 price.
		PlayerPrefs.SetInt("cash", 1999);
		Open("AccessShop");
		Run("press AccessShop OnBuyHelmetPressed");
		Assert.Equal(0, PlayerPrefs.GetInt("helmat"));
		Assert.True(Active("InAppMenu") && !Active("helmet"));
		Run("press AccessShop CloseInAppScreen");
		Assert.True(!Active("InAppMenu") && Active("helmet"));
	}

	[Fact]
	public void SettingsStoreTheSteeringAndBackLoadsTheMenuAfterASecond()
	{
		Open("Settings");
		Assert.True(Active("SelectTilt") && Active("SelectTouch") && !Active("TiltSelected") && !Active("TouchSelected"));
		Run("press Settings OnTiltButtonPressed");
		Assert.Equal(1, PlayerPrefs.GetInt("Movement"));
		Assert.True(Active("TiltSelected") && !Active("TouchSelected") && !Active("SelectTilt"));
		Run("press Settings OnTouchButtonPressed");
		Assert.Equal(2, PlayerPrefs.GetInt("Movement"));
		Assert.True(Active("TouchSelected") && !Active("TiltSelected") && !Active("SelectTouch") && Active("SelectTilt"));
		// Back delays the Menu load by about a second: nothing has loaded at 0.9 s, and it has by
		// 1.1 s.
		Assert.DoesNotContain("Scene loaded", Run("press Settings OnBackButtonPressed", "wait 0.9"));
		Assert.Contains("Scene loaded: Menu (1)", Run("wait 0.2"));
		Run("wait 0.1");
		Assert.True(Active("MainMenu"));
	}
}

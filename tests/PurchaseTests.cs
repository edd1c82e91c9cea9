/*
 * Drives the shop's restore and in-app cash purchases through the host and checks what lands in
 * PlayerPrefs and on the Cash label. Store.MarkOwned and Store.MarkPaid set the store's state
 * before the button press that reads it, so each call must come before that press.
 */
using System.Linq;
using Billing;
using UnityEngine;
using Xunit;

public class PurchaseTests : Play
{
	const string WeaponPack = "com.example.junglerun.weaponpack", GearPack = "com.example.junglerun.gearpack", CashPack = "com.example.junglerun.cash400";

	void ToShop() { ToMainMenu(); Run("press MainMenu OnPlayButtonPressed", "wait 0.5"); }

	[Fact]
	public void RestoreWithNothingOwnedChangesNothing()
	{
		ToShop();
		Assert.Contains("Store: restore found nothing", Run("press Shop OnRestorePressed"));
		// A missing key reads as 0, so a sum of 0 shows that neither the pistol nor the helmet was
		// unlocked.
		Assert.Equal(0, PlayerPrefs.GetInt("pistol") + PlayerPrefs.GetInt("helmat"));
	}

	[Fact]
	public void RestoredWeaponPackUnlocksTheFourGunsToEquip()
	{
		Store.MarkOwned(WeaponPack);
		ToShop();
		Run("press Shop OnRestorePressed");
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "pistol", "doublepistol", "rifle", "minigun" }.Select(k => PlayerPrefs.GetInt(k)));
		// The weapon pack unlocks only guns; the helmet key stays at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("helmat"));
		Run("press Shop OnWeaponsPressed", "wait 0.5");
		Assert.True(Active("Equip2000") && !Active("Buy2000"));
	}

	[Fact]
	public void RestoredGearPackUnlocksHelmetVestAndShoes()
	{
		Store.MarkOwned(GearPack);
		ToShop();
		Run("press Shop OnRestorePressed");
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "helmat", "jacket", "shoes" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(0, PlayerPrefs.GetInt("pistol"));
	}

	[Fact]
	public void AnUnpaidCashPackIsRefusedAndCashStays()
	{
		PlayerPrefs.SetInt("cash", 1000);
		Open("WeaponShop");
		Run("press WeaponShop OnBuyRiflePressed");
		// No MarkPaid call precedes this press, so the store refuses the cash pack and the 1000
		// stays in both prefs and the label.
		Assert.Contains("Store: purchase of " + CashPack + " refused", Run("press InAppMenu OnBuyCashPressed"));
		Assert.Equal(1000, PlayerPrefs.GetInt("cash"));
		Assert.Equal("1000", Text("Cash"));
	}

	[Fact]
	public void APaidCashPackAddsFourHundredShownByTheOpenShop()
	{
		PlayerPrefs.SetInt("cash", 1000);
		ToMainMenu();
		Run("load AccessShop", "wait 0.1", "press AccessShop OnBuyHelmetPressed");
		Store.MarkPaid(CashPack);
		Assert.Contains("confirmed", Run("press InAppMenu OnBuyCashPressed"));
		Assert.Equal(1400, PlayerPrefs.GetInt("cash"));
		Assert.Equal("1400", Text("Cash"));
		// The payment is used up by the first purchase: a second press without a new MarkPaid is
		// refused, and cash stays 1400 rather than 1800.
		Assert.Contains("refused", Run("press InAppMenu OnBuyCashPressed"));
		Assert.Equal(1400, PlayerPrefs.GetInt("cash"));
	}
}

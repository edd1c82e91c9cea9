/*
 * Loads the GamePlay, Demo and WeaponsMenu scenes and checks hits, respawn, the equipped gun and
 * the menu's fade and hover by driving taps, waits, keys and the mouse position through the host.
 * Count scans Engine.Live() by exact name, so objects spawned by a shot can be tallied directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests : Play
{
	static int Count(string name) { return Engine.Live().Count(g => g.name == name); }

	[Fact]
	public void ATapShootsTheDogAheadWhichDiesAndStandsAgainAheadUnderANewName()
	{
		Open("GamePlay");
		GameObject dog = Find("Dog1");
		// A tap at 512 384 lands on the dog standing ahead of the starting player.
		string said = Run("tap 512 384", "wait 0.1");
		Assert.Contains("Dog1 animation: death_0", said);
		Assert.Equal(1, Count("BulletHole(Clone)"));
		Assert.Equal(1, GUIController.KilledAnimals);
		Assert.False(dog.GetComponent<Collider>().enabled);
		Assert.Equal(1, Count("Bullet(Clone)"));
		// Two seconds later the same object has respawned: renamed, collider enabled again, placed
		// between 60 and 80 along z, with the bullet gone; the kill count stays at 1.
		Run("wait 2");
		Assert.NotEqual("Dog1", dog.name);
		Assert.True(dog.GetComponent<Collider>().enabled);
		Assert.InRange(dog.transform.position.z, 60f, 80f);
		Assert.Equal(0, Count("Bullet(Clone)"));
		Assert.Equal(1, GUIController.KilledAnimals);
	}

	[Fact]
	public void AShotThatHitsATreeKillsNothing()
	{
		Open("GamePlay");
		// Moving the player 6 units along x puts a tree in the line of fire, so a bullet spawns
		// but leaves no hole and kills nothing.
		Run("move Player -6 0 0");
		Run("tap 512 384", "wait 0.1");
		Assert.Equal(1, Count("Bullet(Clone)"));
		Assert.Equal(0, Count("BulletHole(Clone)"));
		Assert.Equal(0, GUIController.KilledAnimals);
	}

	[Fact]
	public void TheGunEquippedInTheShopIsTheOneActiveInGamePlayAndDemo()
	{
		// The "weapon" pref counts from 1 while the gun list and Strings.weaponDesc count from 0,
		// so 3 selects the Rifle and description index 2.
		PlayerPrefs.SetInt("weapon", 3);
		Open("GamePlay");
		Assert.Equal(new[] { false, false, true, false }, new[] { "Single Pistol", "Double Pistol", "Rifle", "Minigun" }.Select(n => Find("Player/MainCamera/" + n).activeSelf));
		Run("load Demo", "wait 0.1");
		Assert.True(Find("Player/MainCamera/Rifle").activeSelf && !Find("Player/MainCamera/Minigun").activeSelf);
		Assert.Equal("Rifle", Find("DemoGui/WeaponName").GetComponent<GUIText>().text);
		Assert.Equal(Strings.weaponDesc[2], Find("DemoGui/Description").GetComponent<GUIText>().text);
	}

	[Fact]
	public void WeaponsMenuFadesInFocusesUnderThePointerAndOpensDemoOrTheStore()
	{
		Open("WeaponsMenu");
		GUITexture demo = Find("MenuGui/DemoUnfocus").GetComponent<GUITexture>();
		Assert.InRange(demo.color.a, 0f, 0.1f);
		Run("wait 3");
		Assert.Equal(0.5f, demo.color.a);
		// After the fade reaches 0.5, the mouse is placed over the demo button, and one short wait
		// lets DemoFocus replace DemoUnfocus.
		Input.mousePosition = new Vector3(358, 307, 0);
		Run("wait 0.02");
		Assert.True(Find("MenuGui/DemoFocus").GetComponent<GUITexture>().enabled && !demo.enabled);
		Assert.False(Find("MenuGui/DownloadFocus").GetComponent<GUITexture>().enabled);
		Assert.Contains("Open URL: https://publisher.example/store/weapons", Run("tap 666 307"));
		Assert.Contains("Scene loaded: Demo (8)", Run("tap 358 307"));
	}

	[Fact]
	public void DemoShowsTheGunItsDescriptionAndTheNoteSizedToTheScreenAndEscapeLeaves()
	{
		Open("Demo");
		GUIText weapon = Find("DemoGui/WeaponName").GetComponent<GUIText>(), note = Find("DemoGui/AnimNote").GetComponent<GUIText>();
		Assert.Equal("Single Pistol", weapon.text);
		Assert.Equal(Strings.weaponDesc[0], Find("DemoGui/Description").GetComponent<GUIText>().text);
		Assert.Equal(Strings.animNote, note.text);
		// Expected font sizes for the host's screen: 24 for the name, 15 for the description, 12
		// for the note.
		Assert.Equal(new[] { 24, 15, 12 }, new[] { weapon.fontSize, Find("DemoGui/Description").GetComponent<GUIText>().fontSize, note.fontSize });
		Assert.Contains("Scene loaded: Menu (1)", Run("key Escape", "wait 0.05"));
	}
}

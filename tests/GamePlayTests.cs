/*
 * Plays the GamePlay scene through the Play harness and checks the chase, tree layouts, crashes,
 * deaths, score saving, explosives, the hovering bot and walking zombies. Checks use positions,
 * counts of clones by name and printed lines. Each test opens GamePlay itself and reads static
 * game state such as TreeLoad.prefabno, GUIController's flags and counters, and
 * Weapon.objhittedname, so earlier values of those statics can affect it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{
	static Vector3 At(string name) { return Find(name).transform.position; }
	/// <summary>
	/// Live leaves out destroyed objects and assets but includes inactive ones, so a count reaching
	/// 0 means the clones were destroyed, not merely hidden.
	/// </summary>
	static int Count(string name) { return Engine.Live().Count(g => g.name == name); }

	[Fact]
	public void RunStartsTheChaseAndTheDistanceStepsTheTiers()
	{
		Open("GamePlay");
		Assert.Equal(1, PlayerPrefs.GetInt("startrunning"));
		float dogZ = At("Dog1").z, zombieZ = At("Zombie1").z;
		string said = Run("wait 1.2");
		Assert.True(At("Dog1").z < dogZ - 2 && At("Zombie1").z < zombieZ - 2);
		Assert.Contains("MainCamera animation: walkLeft", said);
		Assert.Contains("MainCamera animation: walkRight", said);
		Assert.Contains("Sound: running (RunningSound)", Output);
		// The arrays are paired by index: after the move of steps[i] the tier must be tiers[i], so
		// after the 3 that follows 19 it must have become 2.
		int[] steps = { 19, 3, 62, 3, 312, 3, 497, 3 };
		int[] tiers = { 1, 2, 2, 3, 3, 4, 4, 5 };
		for (int i = 0; i < steps.Length; i++)
		{
			Run("move Player " + steps[i] + " 0 0", "wait 0.1");
			Assert.Equal(tiers[i], TreeLoad.prefabno);
		}
	}

	[Fact]
	public void TreeLoadingPlacesTheNextLayoutAndTheZoneBehindMovesTreesAhead()
	{
		Open("GamePlay");
		Run("move Player 0 0 34", "wait 0.1");
		Assert.Equal(1, Count("Layout2(Clone)"));
		Assert.InRange(At("Layout2(Clone)").z, 100f, 115f);
		Assert.InRange(At("Tree1").z, At("DestroyZone").z + 40, At("DestroyZone").z + 80);
		Assert.Equal(30f, At("Tree2").z);
	}

	[Fact]
	public void CrashingIntoATreeWithAnAccessorySpendsIt()
	{
		PlayerPrefs.SetString("access", "hs");
		Open("GamePlay");
		// With the two accessories stored as "hs", safeCollision starts at 2; one crash leaves "h"
		// in "access_" and 1 in the counter.
		Assert.Equal(2, GUIController.safeCollision);
		Assert.Contains("MainCamera animation: collisionAnim", Run("move Player 6 0 15"));
		Assert.Equal("h", PlayerPrefs.GetString("access_"));
		Assert.Equal(1, GUIController.safeCollision);
		Assert.True(Active("Player"));
	}

	[Fact]
	public void CrashingIntoATreeWithoutAccessoriesKills()
	{
		Open("GamePlay");
		string said = Run("move Player 6 0 15", "wait 0.1");
		Assert.False(Active("Player"));
		Assert.Contains("Sound: player-death", said);
		Assert.Equal(1, Count("DeadBody(Clone)"));
		Assert.True(GUIController.treeCollision);
		Run("wait 3");
		Assert.True(GUIController.missionfailed);
	}

	[Fact]
	public void CaughtThePlayerDiesTheScreenFadesAndTheRunIsSaved()
	{
		Open("GamePlay");
		Run("move Player 0 0 100");
		string said = Run("wait 10");
		Assert.Contains("Dog1 animation: attack_04", said);
		Assert.Contains("Sound: dog-attack (Dog1)", said);
		Assert.Equal(1, Count("Blood(Clone)"));
		// The blood must be at z 101 when rounded to one decimal place, just past the z 100 the
		// player was moved to.
		Assert.Equal(101f, At("Blood(Clone)").z, 1);
		Assert.False(Active("Player"));
		Assert.Contains("Sound stopped: running", said);
		Assert.Equal(0, PlayerPrefs.GetInt("startrunning"));
		Assert.True(Find("DeadBody(Clone)").rigidbody.velocity.magnitude > 0);
		// Polls for up to 40 steps of 0.1 seconds until the eating sound has printed.
		for (int i = 0; i < 40 && !Output.Contains("Sound: dog-eating"); i++) Run("wait 0.1");
		Assert.Contains("Sound: dog-eating", Output);
		// Mission failure is not flagged yet while the dog is eating; it must appear within the
		// next 2 seconds.
		Assert.False(GUIController.missionfailed);
		Run("wait 2");
		Assert.True(GUIController.missionfailed);
		Assert.Equal(100, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(GUIController.KilledAnimals, PlayerPrefs.GetInt("TotalKills"));
		Run("wait 4");
		Assert.Equal(0, Count("Blood(Clone)"));
		// The scene message shows that Menu is scene index 1 in the build.
		Assert.Contains("Scene loaded: Menu (1)", Run("press GUI OnBackPressed", "wait 0.2"));
		Assert.True(Active("MainMenu"));
		Assert.Equal("HIGH SCORE: 100", Text("HighScore"));
		Assert.Equal(PlayerPrefs.GetInt("TotalKills").ToString(), Text("Kills"));
	}

	[Fact]
	public void AZombieThatCatchesThePlayerBleedsOnceWhereItBit()
	{
		Open("GamePlay");
		Run("move Player 3 0 50", "wait 3");
		Assert.False(Active("Player"));
		Assert.Equal(1, Count("Blood(Clone)"));
		Assert.Equal(51f, At("Blood(Clone)").z, 1);
	}

	[Fact]
	public void ASecondRunKeepsTheBetterHighScoreAndAddsItsKills()
	{
		PlayerPrefs.SetInt("HighScore", 500);
		PlayerPrefs.SetInt("TotalKills", 4);
		Open("GamePlay");
		// The run's kills and failure are set directly: 500 stays the high score, and the kills
		// are added to 4, giving 6.
		GUIController.KilledAnimals = 2;
		GUIController.missionfailed = true;
		Run("wait 0.1");
		Assert.Equal(500, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(6, PlayerPrefs.GetInt("TotalKills"));
	}

	[Fact]
	public void AnExplosiveBlastsItsRadiusThrowsPiecesAndTheyAreCleanedUp()
	{
		Open("GamePlay");
		// No animal is killed at 2.5 seconds, and by 3.1 seconds the explosive is gone with one
		// explosion and four pieces.
		Run("wait 2.5");
		Assert.Equal(0, GUIController.KilledAnimals);
		Run("wait 0.6");
		Assert.Null(Find("Explosive"));
		Assert.Equal(1, Count("Explosion(Clone)"));
		Assert.Equal(4, Count("BlastPiece(Clone)"));
		Assert.True(Find("BlastPiece(Clone)").rigidbody.velocity.magnitude > 0);
		Run("wait 0.1");
		Assert.Equal(1, GUIController.KilledAnimals);
		Run("wait 2");
		Assert.Equal(0, Count("BlastPiece(Clone)"));
		Run("wait 1");
		Assert.Equal(0, Count("Explosion(Clone)"));
	}

	[Fact]
	public void ANewRunForgetsTheLastRunsKill()
	{
		Open("GamePlay");
		Run("wait 3.2");
		Assert.Equal("Zombie2", Weapon.objhittedname);
		Run("load GamePlay", "wait 0.5");
		Assert.Equal(0, GUIController.KilledAnimals);
		Assert.True(Find("Zombie2").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void ACollisionBasedExplosiveGoesOffWhenItHitsSomething()
	{
		Open("GamePlay");
		// The bomb is built by hand at (-30, 3, 50) with a rigidbody and collider, and has a
		// 60-second lifetime, so only a collision can set it off within the test's one second.
		GameObject bomb = new GameObject("Bomb");
		bomb.transform.position = new Vector3(-30, 3, 50);
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<SphereCollider>();
		Explosive e = bomb.AddComponent<Explosive>();
		e.detonation = Explosive.Detonation.CollisionBased;
		e.lifeTime = 60;
		Run("wait 0.5");
		// Uses the stub's == so that a destroyed bomb counts as null.
		Assert.True(bomb != null);
		Run("wait 0.5");
		Assert.True(bomb == null);
	}

	[Fact]
	public void BotFallsWithoutDragThenHoversOnItsThrusters()
	{
		Open("GamePlay");
		Rigidbody bot = Find("Bot").rigidbody;
		Run("wait 0.5");
		Assert.Equal(0f, bot.drag);
		Run("wait 20");
		Assert.Equal(2f, bot.drag);
		Assert.InRange(At("Bot").y, 1f, 4f);
		Assert.InRange(bot.velocity.magnitude, 0f, 0.5f);
	}

	[Fact]
	public void WalkingZombiesTurnAndWalkTowardThePlayer()
	{
		Open("GamePlay");
		float before = Vector3.Distance(At("ShamblingZombie"), At("Player"));
		string said = Run("wait 3");
		Assert.Contains("ShamblingZombie animation: shamble", Output);
		Assert.Contains("WalkingZombie animation: walk", Output);
		Assert.True(Vector3.Distance(At("ShamblingZombie"), At("Player")) < before - 3);
		Vector3 toPlayer = (At("Player") - At("WalkingZombie")).normalized;
		// A dot product above 0.9 between the flattened forward and the direction to the player
		// means the zombie faces within about 25.8 degrees of the player.
		Assert.True(Vector3.Dot(Find("WalkingZombie").transform.forward, new Vector3(toPlayer.x, 0, toPlayer.z).normalized) > 0.9f);
	}
}

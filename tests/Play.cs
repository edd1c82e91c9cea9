using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game in the host, prefs empty and kept in memory, its printout captured.
/// Statics of the game's classes are set as a new process would have them.
/// </summary>
public abstract class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();

	protected Play() : this("file://server/data.json") { }
	protected Play(string dataURL)
	{
		Engine.Out = output;
		ShopController.shopLevel = GUIController.gameplayLevel = SettingsController.settingLevel = false;
		camAnimation.collisionanimation = PlayerDeath.deadplayer = false;
		Weapon.objhittedname = null;
		AdsManager.OnRewardedVideoCompleted = null;
		UnityEngine.Random.seed = 7;
		Host.DataURL = dataURL;
		Host.Boot(null);
	}

	/// <summary>No script may have thrown along the way.</summary>
	public void Dispose()
	{
		Engine.Out = Console.Out;
		Assert.DoesNotContain("Exception:", Output);
	}

	protected string Output { get { return output.ToString(); } }

	/// <summary>Runs host commands; returns what they printed.</summary>
	protected string Run(params string[] commands)
	{
		int from = output.ToString().Length;
		foreach (string c in commands) Host.Run(c);
		return output.ToString().Substring(from);
	}

	/// <summary>From Splash through the skipped intro to the main menu.</summary>
	protected void ToMainMenu() { Run("wait 3", "tap 500 400", "wait 1"); }

	/// <summary>From Splash straight into a scene, as `load` does.</summary>
	protected void Open(string scene) { Run("wait 3", "load " + scene, "wait 0.1"); }

	protected static GameObject Find(string name) { return Engine.FindAny(name); }
	protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
	protected static bool Active(string name) { return Find(name).activeInHierarchy; }
}

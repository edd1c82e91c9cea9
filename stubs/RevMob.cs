// Stand-in for the RevMob ads SDK: Start keeps the listener object's name, and a fullscreen ad that
// is created is reported received to that object by message, as RevMob's callbacks are.
using System.Collections.Generic;
using UnityEngine;

public interface IRevMobListener
{
	void AdDidReceive(string revMobAdType);
}

public class RevMobFullscreen { }

public class RevMob
{
	readonly string listener;
	RevMobFullscreen fullscreen;

	RevMob(string listener) { this.listener = listener; }

	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
	{
		return new RevMob(gameObjectName);
	}

	public RevMobFullscreen CreateFullscreen()
	{
		fullscreen = new RevMobFullscreen();
		GameObject target = GameObject.Find(listener);
		if (target != null) target.SendMessage("AdDidReceive", "Fullscreen");
		return fullscreen;
	}

	public void ShowFullscreen()
	{
		if (fullscreen == null) return;
		fullscreen = null;
		Engine.Print("RevMob: fullscreen shown");
	}
}

// The host: does Unity's part for the game. It registers the scenes (built in code), loads scene 0,
// runs frames and reads the commands of README.md from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using TheNextFlow.UnityPlugins;
using UnityEngine;

namespace Example
{
	public static class Host
	{
		/// <summary>Where ServerData downloads the game's config: the server stand-in beside the program.</summary>
		public static string DataURL = "file://server/data.json";
		public const string PrefsFile = "PlayerPrefs.txt";

		public static void Main()
		{
			Boot(PrefsFile);
			string line;
			while ((line = Console.ReadLine()) != null) Run(line);
			PlayerPrefs.Save();
		}

		/// <summary>A fresh start: prefs from the file (none: empty), the scenes registered, scene 0 loaded.</summary>
		public static void Boot(string prefsFile)
		{
			Engine.Reset();
			PlayerPrefs.Load(prefsFile);
			Scenes.Register();
			Engine.Open(0);
		}

		public static void Run(string line)
		{
			string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) return;
			Engine.Print("> " + line);
			switch (a[0])
			{
				case "wait": Engine.Run(Number(a[1])); break;
				case "tap": Input.Tap(Number(a[1]), Number(a[2])); Engine.Frame(); break;
				case "key": Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); Engine.Frame(); break;
				case "press": Find(a[1], g => g.SendMessage(a[2])); break;
				case "move": Find(a[1], g => Move(g, new Vector3(Number(a[2]), Number(a[3]), Number(a[4])))); break;
				case "load": Application.LoadLevel(a[1]); Engine.Frame(); break;
				case "dialog": if (!MobileNativePopups.Answer(a[1] == "yes")) Engine.Print("No popup is open"); break;
				case "show": Find(a[1], Show); break;
				case "prefs": foreach (var p in PlayerPrefs.All) Engine.Print(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)); break;
				default: Engine.Print("Unknown command: " + a[0]); break;
			}
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static void Find(string name, Action<GameObject> act)
		{
			GameObject g = Engine.FindAny(name);
			if (g == null) Engine.Print("No object " + name);
			else act(g);
		}

		/// <summary>Moves the object over the next second, a step a frame, as its run animation would.</summary>
		static void Move(GameObject g, Vector3 by)
		{
			int frames = (int)Math.Round(1f / Engine.FrameTime);
			for (int i = 0; i < frames; i++)
			{
				if (g.activeInHierarchy) g.transform.position += by / frames;
				Engine.Frame();
			}
		}

		static void Show(GameObject g)
		{
			Engine.Print(g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + " at " + g.transform.position + Texts(g));
			ShowChildren(g.transform, "  ");
		}

		static void ShowChildren(Transform t, string indent)
		{
			foreach (Transform c in t)
			{
				Engine.Print(indent + c.name + ": " + (c.gameObject.activeSelf ? "active" : "inactive") + Texts(c.gameObject));
				ShowChildren(c, indent + "  ");
			}
		}

		static string Texts(GameObject g)
		{
			string text = g.GetComponent<UILabel>()?.text ?? g.GetComponent<UnityEngine.UI.Text>()?.text ?? g.GetComponent<GUIText>()?.text;
			Sprite sprite = g.GetComponent<UnityEngine.UI.Image>()?.sprite;
			return (text != null ? " \"" + text.Replace("\n", " ") + "\"" : "") + (sprite != null ? " [" + sprite.name + "]" : "");
		}
	}
}

// Stand-in for the rest of Unity's runtime (UnityEngine and UnityEngine.UI) that the game calls: time,
// input, screen, application, player prefs, debug log, camera, sound, animation, GUI elements,
// resources and WWW. Nothing is drawn: what a player would see or hear is printed, one line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1f;
	}

	public enum KeyCode { None, Escape, Return, Space }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	/// <summary>What the host's tap and key commands press: down for one frame, up the next.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static bool mouseDown;
		public static Vector3 mousePosition;
		public static int touchCount;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;

		public static void Tap(float x, float y) { mousePosition = new Vector3(x, y, 0); mouseDown = true; touchCount = 1; }
		public static void Key(KeyCode key) { keysDown.Add(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void EndFrame()
		{
			mouseDown = false;
			touchCount = 0;
			keysUp.Clear();
			keysUp.UnionWith(keysDown);
			keysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static ScreenOrientation orientation = ScreenOrientation.Landscape;
		public static int sleepTimeout;
		public static bool lockCursor;
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadLevelAsync(index); }
		public static void OpenURL(string url) { Engine.Print("Open URL: " + url); }
	}

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("" + message); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Kept in memory; Save writes them to the file they were loaded from, read at start.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string file;

		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[1] == "float" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
			}
		}

		public static IEnumerable<KeyValuePair<string, object>> All { get { return values.ToList(); } }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t"
				+ Convert.ToString(v.Value, CultureInfo.InvariantCulture).Replace('\t', ' ').Replace('\n', ' ')));
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Engine.Behaviours<Camera>(true).FirstOrDefault(c => c.tag == "MainCamera"); } }
	}

	public class Light : Behaviour { }

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		public Material material { get { return own ?? (own = new Material { name = name }); } set { own = value; } }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The pivot is ignored and not kept, unlike Unity's Sprite, which stores it.
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	/// <summary>Clips last clipLength seconds; a change of clip is printed.</summary>
	public class Animation : Behaviour
	{
		public float clipLength = 0.5f;
		string clip;
		float startedAt;
		public bool isPlaying { get { return clip != null && Time.time - startedAt < clipLength; } }
		public bool Play(string animation)
		{
			if (animation == clip && isPlaying) return true;
			if (animation != clip) Engine.Print(name + " animation: " + animation);
			clip = animation;
			startedAt = Time.time;
			return true;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		/// <summary>
		/// This is a plain field here, set only by Play and cleared only by OnDisable, so it stays
		/// true after the clip would have ended. Unity's isPlaying is read-only and turns false
		/// when playback finishes.
		/// </summary>
		public bool isPlaying;
		void OnEnable() { if (playOnAwake && clip != null) Play(); }
		void OnDisable() { if (isPlaying) Engine.Print("Sound stopped: " + clip.name + " (" + name + ")"); isPlaying = false; }
		public void Play() { isPlaying = true; Engine.Print("Sound: " + (clip == null ? "none" : clip.name) + " (" + name + ")"); }
		public void PlayOneShot(AudioClip sound) { Engine.Print("Sound: " + (sound == null ? "none" : sound.name) + " (" + name + ")"); }
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Texture texture;
		/// <summary>Its rect on screen is its position (0 to 1 of the screen) plus pixelInset.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height)
				.Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public static class GUI
	{
		/// <summary>GUI space has its origin top left; a button answers the frame it is tapped.</summary>
		public static bool Button(Rect position, string text)
		{
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	/// <summary>Holds what the host registers; anything else is missing art: a blank placeholder.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static T Load<T>(string path) where T : Object
		{
			if (assets.TryGetValue(path, out Object o)) return o as T;
			if (typeof(T) == typeof(GameObject)) return null;
			// Unity's Resources.Load gives null for a path with no asset. Here only the GameObject
			// type gets null, and any other type gets a new empty object named after the path.
			T blank = (T)Activator.CreateInstance(typeof(T));
			blank.name = path;
			return blank;
		}
	}

	/// <summary>File URLs (and plain paths, from the program's folder) are read from disk; others over HTTP.</summary>
	public class WWW
	{
		public readonly string url;
		byte[] data;
		volatile bool done;
		public string error;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("http://") || url.StartsWith("https://"))
			{
				Task.Run(async () =>
				{
					try { using (var client = new HttpClient()) data = await client.GetByteArrayAsync(url); }
					catch (Exception e) { error = e.Message; }
					done = true;
				});
				return;
			}
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (!Path.IsPathRooted(path)) path = Path.Combine(AppContext.BaseDirectory, path);
			if (File.Exists(path)) data = File.ReadAllBytes(path);
			else error = "Couldn't open file " + path;
			done = true;
		}

		public bool isDone { get { return done; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		/// <summary>A PNG gives a texture of its size; anything else Unity's 8 by 8 question mark.</summary>
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				// Only the width and height are read from the PNG header, and no pixels are read.
				// JPEG data, which Unity's WWW also decodes, gets the 8 by 8 texture here like any
				// other bytes that are not PNG.
				Texture2D t = png ? new Texture2D(Int(b, 16), Int(b, 20)) : new Texture2D(8, 8);
				t.name = Path.GetFileNameWithoutExtension(url);
				return t;
			}
		}
		static int Int(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}

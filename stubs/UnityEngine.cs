// Stand-in for the Unity engine (UnityEngine): objects, components, the message loop, coroutines and
// scenes of a small, plain engine that runs the game's scripts under .NET. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		/// <summary>
		/// ToString gives just the name here, while Unity's Object.ToString adds the type in
		/// parentheses, such as "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object o) { Engine.Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { Engine.Destroy(o, t); }
		public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o) { Engine.Owner(o).transform.root.gameObject.keep = true; }
		public static Object Instantiate(Object o) { return Engine.Clone(o, null, null); }
		public static Object Instantiate(Object o, Vector3 position, Quaternion rotation) { return Engine.Clone(o, position, rotation); }
		public static T FindObjectOfType<T>() where T : Object
		{
			// Live includes inactive objects, so this can return a component on an inactive
			// GameObject, unlike Unity's FindObjectOfType, which skips inactive objects.
			return Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, asset;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy && !asset) Engine.Activation(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				Transform old = transform, fresh = (Transform)Activator.CreateInstance(type);
				fresh.gameObject = this;
				fresh.Take(old);
				components[0] = fresh;
				return fresh;
			}
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.type) == null) AddComponent(need.type);
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		/// <summary>
		/// Only an exact name match is found here; Unity's GameObject.Find also accepts a path with
		/// '/' and walks the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		/// <summary>
		/// A tag that no object carries gives null here, unlike Unity, which throws when the tag is
		/// not defined in the tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }

		public void SendMessage(string method) { SendMessage(method, null); }
		public void SendMessage(string method, object value)
		{
			// A message that no script on the object defines is dropped silently, while Unity's
			// SendMessage with its default RequireReceiver option logs an error.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (value == null) Engine.Send(b, method); else Engine.Send(b, method, value);
		}
		public void SendMessageUpwards(string method)
		{
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(method);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started, isEnabled = true;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public Light light { get { return gameObject.light; } }
		public void SendMessage(string method) { gameObject.SendMessage(method); }
		public void SendMessageUpwards(string method) { gameObject.SendMessageUpwards(method); }
	}

	public class Behaviour : Component
	{
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)Engine.Send(this, method)); }
		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Call { owner = this, method = method, at = Time.time + time }); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float until;
		internal bool done;
	}
	public class AsyncOperation : YieldInstruction
	{
		internal int level;
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	/// <summary>
	/// The engine loop that the host drives: scenes in build order, frames, messages, coroutines,
	/// invokes, destruction and level loads.
	/// </summary>
	public static class Engine
	{
		internal class Call { public MonoBehaviour owner; public string method; public float at; }

		public static TextWriter Out = Console.Out;
		public static float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Call> invokes = new List<Call>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Component> waking = new List<Component>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int deferring;
		static int? nextLevel;
		static AsyncOperation loading;

		public static void Print(string line) { Out.WriteLine(line); }
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.asset).ToList(); }
		/// <summary>An object by name, or by path ("Parent/Child"), active or not.</summary>
		public static GameObject FindAny(string path)
		{
			string[] names = path.Split('/');
			GameObject g = Live().FirstOrDefault(o => o.name == names[0]);
			foreach (string name in names.Skip(1))
				g = g == null ? null : g.transform.children.Select(c => c.gameObject).FirstOrDefault(c => c.name == name);
			return g;
		}

		/// <summary>Destroys every object and forgets the scenes, time and prefs, as a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); scenes.Clear(); waking.Clear();
			nextLevel = null; loading = null; deferring = 0;
			Time.time = 0f; Time.timeScale = 1f;
			Resources.assets.Clear();
			PlayerPrefs.Load(null);
			Physics.touching.Clear();
			Plugins.Reset();
		}

		/// <summary>Builds code that creates objects; Awake and OnEnable wait until it returns.</summary>
		public static void Build(Action build)
		{
			deferring++;
			try { build(); }
			finally { deferring--; }
			if (deferring == 0) Wake();
		}

		/// <summary>Turns an object built in code into an asset (a prefab): kept out of the scene.</summary>
		public static GameObject Prefab(GameObject g)
		{
			g.asset = true;
			foreach (Transform c in g.transform.children) Prefab(c.gameObject);
			return g;
		}

		public static void LoadLevel(int index) { nextLevel = index; }
		public static void LoadLevel(string name) { nextLevel = scenes.FindIndex(s => s.Key == name); }
		public static AsyncOperation LoadLevelAsync(int index) { return loading = new AsyncOperation { level = index }; }

		/// <summary>Loads a scene at once: the old scene's objects go, the new one is built.</summary>
		public static void Open(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " is not in the build"); return; }
			foreach (GameObject g in Live()) if (g.transform.parent == null && !g.keep) DestroyNow(g);
			Print("Scene loaded: " + scenes[index].Key + " (" + index + ")");
			Build(scenes[index].Value);
			foreach (MonoBehaviour b in Behaviours<MonoBehaviour>(false)) Send(b, "OnLevelWasLoaded", index);
		}

		/// <summary>Runs one frame: Start, FixedUpdate, physics, Update, invokes, coroutines, OnGUI.</summary>
		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours<MonoBehaviour>(true))
				if (!b.started) { b.started = true; Send(b, "Start"); }
			// FixedUpdate runs exactly once per frame with the same scaled delta as Update,
			// whereas Unity runs it on its fixed timestep, zero or more times per frame.
			Each("FixedUpdate");
			Physics.Step(Time.deltaTime);
			Each("Update");
			foreach (Call c in invokes.Where(c => c.at <= Time.time).ToList())
			{
				invokes.Remove(c);
				if (c.owner) Send(c.owner, c.method);
			}
			// Coroutines started earlier in this frame are resumed in this same pass, so one that
			// yields null from Start or Update continues within the frame, where Unity resumes it
			// next frame; yield values of types not listed in Resume count as ready at once.
			foreach (Coroutine c in coroutines.ToList()) Resume(c);
			coroutines.RemoveAll(c => c.done);
			Each("OnGUI");
			foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList()) { doomed.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			if (loading != null)
			{
				loading.progress = Mathf.Min(0.9f, loading.progress + 0.9f * FrameTime);
				if (loading.progress >= 0.9f && loading.allowSceneActivation) { nextLevel = loading.level; loading.progress = 1f; loading.isDone = true; loading = null; }
			}
			if (nextLevel.HasValue) { int level = nextLevel.Value; nextLevel = null; Open(level); }
		}

		/// <summary>Sends a message to every started script that is still live when its turn comes.</summary>
		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours<MonoBehaviour>(true))
				if (b.started && b.isEnabled && b.gameObject.activeInHierarchy) Send(b, message);
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Frame();
		}

		internal static List<T> Behaviours<T>(bool enabledOnly) where T : Behaviour
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>()
				.Where(b => b.awoken && (!enabledOnly || b.isEnabled)).ToList();
		}

		internal static GameObject Owner(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		internal static void Added(Component c)
		{
			waking.Add(c);
			if (deferring == 0) Wake();
		}

		static void Wake()
		{
			List<Component> batch = waking.ToList();
			waking.Clear();
			foreach (Behaviour b in batch.OfType<Behaviour>())
				if (!b.destroyed && !b.gameObject.asset && b.gameObject.activeInHierarchy) Awaken(b);
		}

		static void Awaken(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}

		/// <summary>Awake and OnEnable, or OnDisable, down the part of the tree whose activity changed.</summary>
		internal static void Activation(GameObject g, bool nowActive, bool top = true)
		{
			if (!top && !g.active) return;
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
			{
				if (nowActive) Awaken(b);
				else if (b.awoken)
				{
					if (b.isEnabled) Send(b, "OnDisable");
					coroutines.ForEach(c => { if (c.owner == b) c.done = true; });
				}
			}
			foreach (Transform child in g.transform.children.ToList()) Activation(child.gameObject, nowActive, false);
		}

		internal static void Destroy(Object o, float delay)
		{
			if (!ReferenceEquals(o, null)) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			// No OnDestroy message is sent to destroyed scripts, whether a component or a whole
			// object goes, unlike Unity, which calls OnDestroy on scripts that were awakened.
			if (o is Component c)
			{
				if (c is Behaviour b && b.awoken && b.isEnabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject g = (GameObject)o;
			if (g.activeInHierarchy) Activation(g, false);
			g.transform.SetParent(null);
			Forget(g);
		}

		static void Forget(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			objects.Remove(g);
			foreach (Transform child in g.transform.children) Forget(child.gameObject);
		}

		/// <summary>Clones an object with its children and components, as Instantiate does.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Build(() =>
			{
				copy = CloneTree(Owner(original), null, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				copy.name += "(Clone)";
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			});
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name) { active = source.active, tag = source.tag, layer = source.layer };
			if (source.transform.GetType() != typeof(Transform)) g.AddComponent(source.transform.GetType());
			Transform t = g.transform;
			t.Take(source.transform, false);
			if (parent != null) { t.parent = parent; }
			map[source] = g;
			map[source.transform] = t;
			foreach (Component c in source.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				g.Attach(copy);
				waking.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, map);
			return g;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			copy.isEnabled = source.isEnabled;
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					bool serialized = t.Assembly == typeof(Engine).Assembly || (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField));
					// Values that are not engine objects, lists included, are assigned as they
					// are, so a clone shares a List field with its original, whereas Unity's
					// Instantiate gives the clone its own copy of serialized lists.
					if (serialized) f.SetValue(copy, Map(f.GetValue(source), map));
				}
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null) && map.ContainsKey(o)) return map[o];
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			if (c.done) return;
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
			object w = c.wait;
			bool ready = w is WaitForSeconds ? Time.time >= c.until
				: w is WWW ? ((WWW)w).isDone
				: w is AsyncOperation ? ((AsyncOperation)w).isDone
				: w is Coroutine ? ((Coroutine)w).done
				: true;
			if (ready) Step(c);
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Report(e); return; }
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)c.wait).seconds;
		}

		/// <summary>Calls a message method by name, whatever its access, if the script has one.</summary>
		internal static object Send(Component target, string method, params object[] args)
		{
			if (target.destroyed) return null;
			string key = target.GetType().FullName + "." + method + "/" + args.Length;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return null;
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		static void Report(Exception e)
		{
			string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
			Print("Exception: " + e.GetType().Name + ": " + e.Message + " " + at);
		}
	}
}

// The engine's own part, not an engine API: scenes registered by name in build order, level
// loads, the frames with their messages and coroutines, destroys, and the record of what a person
// would see and hear. The player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>A GUI draw of the last frame: its kind, rect, text or texture name, and alpha.</summary>
	public readonly record struct Drawn(string Kind, Rect Rect, string Text, float Alpha);

	/// <summary>Something heard or done: a sound started (clip, volume), a log line, a URL, a level.</summary>
	public readonly record struct Happened(string Kind, string Text, float Volume);

	public static class FrameLoop
	{
		sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static string levelToLoad;
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<Drawn> draws = new List<Drawn>();
		static readonly List<Happened> happened = new List<Happened>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static int frameCount;
		static bool clickTaken;

		/// <summary>A new world: no objects, scenes, prefs or records; time 0; the screen's size.</summary>
		public static void Reset(int seed, int width, int height)
		{
			objects.Clear(); kept.Clear(); scenes.Clear(); routines.Clear(); toDestroy.Clear();
			draws.Clear(); happened.Clear(); PlayerPrefs.ints.Clear();
			levelToLoad = null;
			frameCount = 0;
			Time.time = Time.deltaTime = 0;
			Random.source = new System.Random(seed);
			Screen.width = width;
			Screen.height = height;
			Screen.showCursor = true;
			RenderSettings.fog = false;
			Input.SetMouse(0, 0, false);
			Input.leftBefore = false;
			Input.key = Input.keyBefore = null;
		}

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Loads the first scene, as at start.</summary>
		public static void Start(string name) { LoadScene(name, false); }

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		/// <summary>The GUI drawn in the last frame.</summary>
		public static IReadOnlyList<Drawn> Draws { get { return draws; } }

		/// <summary>What happened since the last call.</summary>
		public static List<Happened> TakeHappened()
		{
			List<Happened> list = happened.ToList();
			happened.Clear();
			return list;
		}

		internal static void Record(string kind, string text, float volume) { happened.Add(new Happened(kind, text, volume)); }

		internal static void Draw(string kind, Rect rect, string text) { draws.Add(new Drawn(kind, rect, text, GUI.color.a)); }

		internal static bool TakeClick(Rect rect)
		{
			if (clickTaken || Input.left || !Input.leftBefore) return false;
			clickTaken = rect.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return clickTaken;
		}

		internal static void DestroyLater(Object obj, float delay) { toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			if (Step(r)) routines.Add(r);
		}

		/// <summary>Runs a routine to its next yield; false once it has ended.</summary>
		static bool Step(Routine r)
		{
			r.frame = frameCount;
			try
			{
				if (!r.steps.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Record("log", "exception in " + r.owner.GetType().Name + ": " + e.Message, 0);
				return false;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		/// <summary>One frame of dt seconds.</summary>
		public static void Frame(float dt)
		{
			frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			draws.Clear();
			clickTaken = false;
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour s in scripts)
				if (!s.awoken) { s.awoken = true; Send(s, "Awake"); }
			foreach (MonoBehaviour s in scripts)
				if (s.enabled && !s.started && !s.destroyed) { s.started = true; Send(s, "Start"); }
			SendToActive(scripts, "Update");
			foreach (Routine r in routines.ToList())
			{
				if (r.owner.destroyed || r.owner.gameObject.destroyed) routines.Remove(r);
				else if (r.frame < frameCount && Time.time >= r.resumeAt && !Step(r)) routines.Remove(r);
			}
			SendToActive(scripts, "LateUpdate");
			foreach (Camera camera in Objects.Select(o => o.camera).Where(c => c != null && c.enabled).ToList())
			{
				List<MonoBehaviour> own = camera.gameObject.components.OfType<MonoBehaviour>().ToList();
				SendToActive(own, "OnPreRender");
				SendToActive(own, "OnPostRender");
			}
			foreach (MonoBehaviour s in scripts)
			{
				GUI.color = Color.white;
				if (Active(s)) Send(s, "OnGUI");
			}
			foreach (Component c in Objects.SelectMany(o => o.components).ToList())
			{
				if (c is Animation) ((Animation)c).Advance(dt);
				if (c is AudioSource) ((AudioSource)c).Advance(dt);
			}
			Input.leftBefore = Input.left;
			Input.keyBefore = Input.key;
			foreach (KeyValuePair<Object, float> d in toDestroy.ToList())
			{
				if (d.Value > Time.time) continue;
				toDestroy.Remove(d);
				Remove(d.Key);
			}
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				LoadScene(name, true);
			}
		}

		/// <summary>The scripts of the live objects, as they stand now.</summary>
		static List<MonoBehaviour> Scripts() { return Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }

		static bool Active(MonoBehaviour s) { return s.enabled && s.started && !s.destroyed && !s.gameObject.destroyed; }

		static void SendToActive(List<MonoBehaviour> scripts, string message)
		{
			foreach (MonoBehaviour s in scripts)
				if (Active(s)) Send(s, message);
		}

		/// <summary>Calls the script's method of that name, public or not, if it has one.</summary>
		static void Send(MonoBehaviour script, string message, params object[] args)
		{
			Type type = script.GetType();
			string key = type.FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(script, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Record("log", "exception in " + type.Name + "." + message + ": " + e.InnerException.Message, 0);
			}
		}

		static void Remove(Object obj)
		{
			obj.destroyed = true;
			Component c = obj as Component;
			if (c != null)
			{
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)obj;
			foreach (Transform t in go.transform.SelfAndDescendants().ToList())
			{
				t.gameObject.destroyed = true;
				foreach (Component part in t.gameObject.components) part.destroyed = true;
				objects.Remove(t.gameObject);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			kept.Remove(go);
		}

		/// <summary>Every root not kept goes, the scene's objects are made, and after a LoadLevel
		/// every script hears OnLevelWasLoaded with the scene's build index.</summary>
		static void LoadScene(string name, bool sendLoaded)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Record("log", "level '" + name + "' is not in the build", 0);
				return;
			}
			foreach (GameObject root in Objects.Where(o => o.transform.parent == null && !kept.Contains(o)).ToList())
				Remove(root);
			scenes[index].Value();
			Record("level", name, 0);
			if (!sendLoaded) return;
			foreach (MonoBehaviour s in Scripts())
				Send(s, "OnLevelWasLoaded", index);
		}
	}
}

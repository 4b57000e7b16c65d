// Stand-in for the Unity engine (UnityEngine): a plain stand-in for its player loop, scenes,
// messages, coroutines, time, input, PlayerPrefs, Application and Debug. Host is the host side,
// which the example program drives in place of Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Host side: scenes in build order, and the frames that the player runs.</summary>
	public static class Host
	{
		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public long frame; public double time; public bool done; }

		internal static List<GameObject> roots = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int pending = -1;
		internal static bool loading;
		internal static long frameCount;
		internal static int loadedLevel = -1;
		static string saveFolder = "save";

		/// <summary>Where PlayerPrefs, ES2 and the quick save keep their files.</summary>
		public static string SaveFolder { get { return saveFolder; } set { saveFolder = value; PlayerPrefs.Reload(); } }

		/// <summary>A new start of the player: no objects, no scenes, time 0.</summary>
		public static void Reset(string folder)
		{
			roots.Clear(); routines.Clear(); scenes.Clear();
			pending = -1; loadedLevel = -1; frameCount = 0;
			SaveFolder = folder;
		}

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }
		internal static string SceneName(int index) { return index < 0 ? string.Empty : scenes[index].Key; }

		internal static void LoadLevel(int index, string name)
		{
			if (index < 0 || index >= scenes.Count) Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build settings");
			else pending = index;
		}
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		/// <summary>One frame of 1/60 s: a pending load, Start, Update, coroutines, then input is cleared.</summary>
		public static void Frame()
		{
			frameCount++;
			if (pending >= 0) Load();
			List<Component> fresh;
			while ((fresh = Live().Where(c => !c.started).ToList()).Count > 0)
				foreach (Component c in fresh)
					if (!c.started && Alive(c)) { c.started = true; Call(c, "Start", new object[0]); }
			foreach (Component c in Live())
				if (c.started && Alive(c)) Call(c, "Update", new object[0]);
			foreach (Routine r in routines.ToArray())
				if (!r.done && frameCount >= r.frame && Time.Now >= r.time - 1e-6) Step(r);
			routines.RemoveAll(r => r.done);
			Input.Clear();
		}

		static List<Component> Live() { return GameObject.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList(); }
		static bool Alive(Component c) { return !c.IsDead && c.gameObject.activeInHierarchy; }

		static void Load()
		{
			int index = pending;
			pending = -1;
			foreach (GameObject go in roots.ToArray()) if (!go.keep) go.DestroyTree();
			loadedLevel = index;
			HashSet<GameObject> kept = new HashSet<GameObject>(roots);
			loading = true;
			try { scenes[index].Value(); }
			finally { loading = false; }
			foreach (GameObject go in roots.ToArray()) if (!kept.Contains(go)) Activate(go);
		}

		/// <summary>Awake (once) and OnEnable for each component that is now active.</summary>
		internal static void Activate(GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform t in go.transform.children.ToArray()) Activate(t.gameObject);
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Call(c, "Awake", new object[0]); }
			Call(c, "OnEnable", new object[0]);
		}

		/// <summary>Calls a method by name, public or not; an exception is logged, as Unity does.</summary>
		internal static object Call(object target, string method, object[] args)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length == args.Length) return Invoke(m, target, args);
			return null;
		}

		public static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
		}

		internal static void StopCoroutine(IEnumerator routine)
		{
			foreach (Routine r in routines) if (r.stack.Contains(routine)) r.done = true;
		}

		internal static void StopAll(Component owner)
		{
			foreach (Routine r in routines) if (r.owner == owner) r.done = true;
		}

		/// <summary>Runs a coroutine to its next yield: a number or null waits a frame, WaitForSeconds game time.</summary>
		static void Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); break; }
				if (r.done) return;
				if (!more) { r.stack.Pop(); continue; }
				if (top.Current is IEnumerator) { r.stack.Push((IEnumerator)top.Current); continue; }
				r.frame = frameCount + 1;
				r.time = top.Current is WaitForSeconds ? Time.Now + ((WaitForSeconds)top.Current).seconds : 0;
				return;
			}
			r.done = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
		internal static double Now { get { return Host.frameCount / 60.0; } }
	}

	public static class Application
	{
		/// <summary>Loads at the start of the next frame.</summary>
		public static void LoadLevel(string name) { Host.LoadLevel(Host.SceneIndex(name), name); }
		public static void LoadLevel(int index) { Host.LoadLevel(index, index.ToString()); }
		public static int loadedLevel { get { return Host.loadedLevel; } }
		public static string loadedLevelName { get { return Host.SceneName(Host.loadedLevel); } }
		/// <summary>No browser here: prints the URL.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	/// <summary>Set by the host for one frame.</summary>
	public static class Input
	{
		static List<Touch> touches = new List<Touch>();
		static bool rightButtonDown;
		static float wheel;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 1 && rightButtonDown; }
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? wheel : 0; }

		// host side
		public static void AddTouch(TouchPhase phase, float deltaX) { touches.Add(new Touch { phase = phase, deltaPosition = new Vector2(deltaX, 0) }); }
		public static void PressRightButton() { rightButtonDown = true; }
		public static void Scroll(float amount) { wheel = amount; }
		internal static void Clear() { touches.Clear(); rightButtonDown = false; wheel = 0; }
	}

	/// <summary>Kept in a file in the save folder, so that the next start sees the values.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string FilePath { get { return Path.Combine(Host.SaveFolder, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, int>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
						values[line.Substring(0, line.LastIndexOf('\t'))] = int.Parse(line.Substring(line.LastIndexOf('\t') + 1));
				return values;
			}
		}

		internal static void Reload() { values = null; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		static void Save()
		{
			Directory.CreateDirectory(Host.SaveFolder);
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}
}

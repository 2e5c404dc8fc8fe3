// Stands in for Unity's player loop: the frame loop (Start, Update, coroutines, LateUpdate, end of frame, destroys) that play/ and tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's handle on the engine: runs frames, starts the first scene, injects input.</summary>
	public static class EngineHost
	{
		internal const float FrameTime = 1f / 30f;

		/// <summary>Exceptions thrown by the game's messages and coroutines (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		static string scenesDir;
		/// <summary>Folder of the &lt;name&gt;.scene files (default: play/Scenes found by walking up from the program).</summary>
		public static string ScenesDir
		{
			get => scenesDir ??= PrefabLoader.FindUp(Path.Combine("play", "Scenes"));
			set => scenesDir = value;
		}

		/// <summary>Loads the first scene at once (Awake/OnEnable run; Start comes with the first frame).</summary>
		public static void Start(string firstScene) => SceneManagement.SceneManager.LoadScene(firstScene);

		/// <summary>Runs one frame of 1/30 s.</summary>
		public static void Frame()
		{
			Time.Advance(FrameTime);
			Input.BeginFrame();
			SceneManagement.SceneManager.Tick();
			Lifecycle.RunFrame();
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>The scene's root objects, in the order they were made.</summary>
		public static GameObject[] Roots => Lifecycle.roots.ToArray();

		/// <summary>A screen tap at (x, y), pixels from the bottom left: button down in the next frame, up in the one after.</summary>
		public static void Tap(float x, float y) => Input.QueueTap(new Vector2(x, y));

		/// <summary>A key press seen by Input.GetKeyDown in the next frame.</summary>
		public static void PressKey(KeyCode key) => Input.QueueKey(key);

		/// <summary>Destroys every object; clears scene state, time, input, cached prefabs, errors, and the data folder
		/// and PlayerPrefs read so far (so a test may point GAME_DATA_DIR elsewhere first).</summary>
		public static void Reset()
		{
			foreach (GameObject go in Lifecycle.roots.ToArray()) Lifecycle.DestroyNow(go);
			Lifecycle.Clear();
			SceneManagement.SceneManager.ResetState();
			Time.ResetClock();
			Input.ResetState();
			PrefabLoader.ClearCache();
			Application.ResetPaths();
			PlayerPrefs.Forget();
			Exceptions.Clear();
		}
	}

	/// <summary>The life cycle: activation, messages found by reflection, the frame's phases and destroys.</summary>
	internal static class Lifecycle
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Component> updatables = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();

		// Building a tree (loader, Instantiate): life cycle waits until the whole tree is there.
		internal static int buildDepth;
		internal static bool buildingAsset;
		internal static readonly List<GameObject> built = new List<GameObject>();

		internal static void Clear()
		{
			roots.Clear(); updatables.Clear(); coroutines.Clear(); pendingDestroys.Clear();
			buildDepth = 0; buildingAsset = false; built.Clear();
		}

		internal static void AddRoot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) => roots.RemoveAll(r => ReferenceEquals(r, go));

		internal static IEnumerable<GameObject> AllSceneObjects()
		{
			foreach (GameObject r in roots.ToArray())
				foreach (GameObject go in Tree(r)) yield return go;
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			if (go.destroyed) yield break;
			yield return go;
			foreach (Transform c in go.transform.children.ToArray())
				foreach (GameObject g in Tree(c.gameObject)) yield return g;
		}

		/// <summary>Runs a build of its own (a prefab asset loaded in the middle of another build).</summary>
		internal static T Apart<T>(Func<T> build)
		{
			int depth = buildDepth; bool asset = buildingAsset; GameObject[] outer = built.ToArray();
			buildDepth = 0; buildingAsset = false; built.Clear();
			try { return build(); }
			finally { buildDepth = depth; buildingAsset = asset; built.Clear(); built.AddRange(outer); }
		}

		/// <summary>Starts a build; the objects made until EndBuild get their Awake/OnEnable then.</summary>
		internal static void BeginBuild(bool asset)
		{
			if (buildDepth++ == 0) { buildingAsset = asset; built.Clear(); }
		}
		internal static void EndBuild()
		{
			if (--buildDepth > 0) return;
			GameObject[] order = built.ToArray();
			var made = new HashSet<GameObject>(order);
			built.Clear();
			bool asset = buildingAsset;
			buildingAsset = false;
			foreach (GameObject go in order) { go.building = false; go.isAsset = asset; }
			if (asset) return;
			foreach (GameObject go in order)
				if (go.transform.parentInternal == null || !made.Contains(go.transform.parentInternal.gameObject))
					if (go.activeInHierarchy) ActivateTree(go);
		}

		// ---- activation ----

		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			if (go.building || go.isAsset) return;
			bool now = go.activeInHierarchy;
			if (now && !wasActive) ActivateTree(go);
			else if (!now && wasActive) DeactivateTree(go);
		}

		internal static void ActivateTree(GameObject root)
		{
			foreach (GameObject go in Tree(root).ToArray())
				foreach (Component c in go.components.ToArray())
				{
					if (!go.activeInHierarchy) break;
					Activate(c);
				}
		}

		internal static void Activate(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				if (Messages.Of(c.GetType()).Updatable) updatables.Add(c);
				Call(c, "Awake");
			}
			if (!c.destroyed && !c.enabledState && (!(c is Behaviour b) || b.m_Enabled) && c.gameObject.activeInHierarchy)
			{
				c.enabledState = true;
				Call(c, "OnEnable");
			}
		}

		internal static void DeactivateTree(GameObject root)
		{
			foreach (GameObject go in Tree(root).ToArray())
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb) mb.StopAllCoroutines();
					Disable(c);
				}
		}

		static void Disable(Component c)
		{
			if (!c.enabledState) return;
			c.enabledState = false;
			Call(c, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			GameObject go = b.gameObject;
			if (go == null || go.building || go.isAsset || !b.awoken || !go.activeInHierarchy) return;
			if (b.m_Enabled) Activate(b);
			else Disable(b);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (pendingDestroys.Any(p => ReferenceEquals(p.obj, obj))) return;
			pendingDestroys.Add((obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				GameObject[] tree = Tree(go).ToArray();
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
					{
						if (c is MonoBehaviour mb) mb.StopAllCoroutines();
						Disable(c);
						if (c.awoken) Call(c, "OnDestroy");
					}
				if (go.destroyed) return;
				Transform p = go.transform.parentInternal;
				if (p != null) p.children.RemoveAll(t => ReferenceEquals(t, go.transform));
				else roots.RemoveAll(r => ReferenceEquals(r, go));
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
				}
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				Disable(c);
				if (c.awoken) Call(c, "OnDestroy");
				c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		// ---- the frame ----

		internal static void RunFrame()
		{
			Component[] list = updatables.ToArray();
			foreach (Component c in list)
				if (Live(c) && !c.started)
				{
					c.started = true;
					object r = Call(c, "Start");
					if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
				}
			foreach (Component c in list)
				if (Live(c) && c.started) Call(c, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (co.Ready(false)) co.Step();
			foreach (Component c in list)
				if (Live(c) && c.started) Call(c, "LateUpdate");
			foreach (Coroutine co in coroutines.ToArray())
				if (co.Ready(true)) co.Step();
			var due = pendingDestroys.Where(p => p.at <= Time.time).ToArray();
			pendingDestroys.RemoveAll(p => p.at <= Time.time);
			foreach (var p in due) DestroyNow(p.obj);
			coroutines.RemoveAll(c => c.done);
			updatables.RemoveAll(c => c.destroyed);
		}

		static bool Live(Component c) => !c.destroyed && c.enabledState && c.gameObject.activeInHierarchy;

		/// <summary>Sends OnApplicationQuit to every live component.</summary>
		internal static void Quit()
		{
			foreach (GameObject go in AllSceneObjects().ToArray())
				foreach (Component c in go.components.ToArray())
					if (c.awoken && !c.destroyed) Call(c, "OnApplicationQuit");
		}

		// ---- messages ----

		/// <summary>Calls a parameterless message declared anywhere up the class chain; exceptions are logged as Unity does.</summary>
		internal static object Call(Component c, string message)
		{
			MethodInfo m = Messages.Of(c.GetType()).Get(message);
			if (m == null) return null;
			try { return m.Invoke(c, null); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		/// <summary>Like SendMessage (an animation event): the parameterless method on every component of the object.</summary>
		internal static void Send(GameObject go, string method)
		{
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed) Call(c, method);
		}

		internal static MethodInfo FindMethod(Type t, string name, int argCount)
		{
			for (; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argCount) return m;
			return null;
		}

		internal static void Report(Exception e)
		{
			EngineHost.Exceptions.Add(e);
			Console.Error.WriteLine("[Exception] " + e);
		}

		/// <summary>The message methods of a component type, found once.</summary>
		sealed class Messages
		{
			static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
			readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
			readonly Type type;
			internal bool Updatable;

			Messages(Type t)
			{
				type = t;
				Updatable = Get("Start") != null || Get("Update") != null || Get("LateUpdate") != null;
			}

			internal static Messages Of(Type t)
			{
				if (!cache.TryGetValue(t, out Messages m)) cache[t] = m = new Messages(t);
				return m;
			}

			internal MethodInfo Get(string name)
			{
				if (!methods.TryGetValue(name, out MethodInfo m)) methods[name] = m = FindMethod(type, name, 0);
				return m;
			}
		}
	}
}

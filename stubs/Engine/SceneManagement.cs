// Stands in for UnityEngine.SceneManagement (scenes built from <ScenesDir>/<name>.scene files) and AsyncOperation/ResourceRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Progress of a load; the host's frames move it on.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;

		internal AsyncOperation() { pending.Add(this); }

		/// <summary>One frame's step; returns true when done.</summary>
		internal virtual bool Tick()
		{
			progress = 1;
			return isDone = true;
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object loaded;
		public Object asset => isDone ? loaded : null;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Build order. PlayerPKCtrl keeps its preview camera off "in build scene 2": the
		/// PK preview players stand in MainGame (PKUIPanelManager), so MainGame is 2.</summary>
		static readonly string[] buildOrder = { "Openning", "Loading", "MainGame", "Story", "PK" };
		static Scene active;

		public static Scene GetActiveScene() => active;

		sealed class SceneLoad : AsyncOperation
		{
			internal string name;
			internal override bool Tick()
			{
				if (progress < 0.9f) { progress = Math.Min(0.9f, progress + 0.3f); return false; }
				if (!allowSceneActivation) return false;
				Switch(name);
				progress = 1;
				return isDone = true;
			}
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			FileFor(sceneName);
			return new SceneLoad { name = sceneName };
		}
		internal static void LoadScene(string sceneName) => Switch(sceneName);

		static string FileFor(string sceneName)
		{
			string file = Path.Combine(EngineHost.ScenesDir ?? "", sceneName + ".scene");
			if (!File.Exists(file)) throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded: no file " + file);
			return file;
		}

		/// <summary>Destroys every object of the old scene (src/ keeps none with DontDestroyOnLoad) and builds the new one.</summary>
		static void Switch(string sceneName)
		{
			string file = FileFor(sceneName);
			foreach (GameObject go in Lifecycle.roots.ToArray())
				Lifecycle.DestroyNow(go);
			active = new Scene { name = sceneName, buildIndex = Array.IndexOf(buildOrder, sceneName) };
			PrefabLoader.BuildScene(file);
		}

		/// <summary>Moves every pending load on by one frame.</summary>
		internal static void Tick()
		{
			foreach (AsyncOperation op in AsyncOperation.pending.ToArray())
				if (op.Tick()) AsyncOperation.pending.Remove(op);
		}

		internal static void ResetState()
		{
			AsyncOperation.pending.Clear();
			active = default;
		}
	}
}

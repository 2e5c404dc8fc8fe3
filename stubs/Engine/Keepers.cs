// Stands in for UnityEngine's Animator (parameters, plus the animation events that its clips would send), audio, rendering and Android classes: they keep values and draw or play nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	/// <summary>The clip's part of an animation event: when trigger or bool `on` is set (or "Enable" when the
	/// Animator starts playing), `method` is sent to the object after `after` seconds of animation time, again
	/// every `every` seconds while bool `on` stays true; `when` ("param=value") must hold when it is sent.</summary>
	[Serializable]
	public class AnimatorEvent
	{
		public string on;
		public string method;
		public float after;
		public float every;
		public string when;
	}

	public class Animator : Behaviour
	{
		public List<AnimatorEvent> events = new List<AnimatorEvent>();
		public AnimatorUpdateMode updateMode;
		public float speed = 1;
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly List<(AnimatorEvent e, float at)> due = new List<(AnimatorEvent, float)>();
		float clock;

		public void SetTrigger(string name) => Schedule(name);
		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			parameters[name] = value;
			if (value && !was) Schedule(name);
			if (!value) due.RemoveAll(d => d.e.on == name && d.e.every > 0);
		}
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public void SetInteger(string name, int value) => parameters[name] = value;
		/// <summary>Stops playback: pending events are dropped.</summary>
		public void Stop() => due.Clear();

		void Schedule(string on)
		{
			foreach (AnimatorEvent e in events)
				if (e.on == on) due.Add((e, clock + e.after));
		}

		void OnEnable()
		{
			due.Clear();
			Schedule("Enable");
		}

		void Update()
		{
			clock += (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
			foreach (var d in due.OrderBy(x => x.at).ToArray())
			{
				if (d.at > clock || !due.Remove(d)) continue;
				if (d.e.every > 0 && GetBool(d.e.on)) due.Add((d.e, d.at + d.e.every));
				if (Holds(d.e.when)) Lifecycle.Send(gameObject, d.e.method);
				if (destroyed || !isActiveAndEnabled) return;
			}
		}

		bool Holds(string when)
		{
			if (string.IsNullOrEmpty(when)) return true;
			string[] kv = when.Split('=');
			return parameters.TryGetValue(kv[0].Trim(), out object v) && Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture).Equals(kv[1].Trim(), StringComparison.OrdinalIgnoreCase);
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds; blank clips last one second.</summary>
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake = true;
		float endsAt;
		bool playing;
		public bool isPlaying => playing && (loop || Time.time < endsAt);
		public void Play() { playing = clip != null; endsAt = Time.time + (clip?.length ?? 0); }
		public void Stop() { playing = false; }
	}

	public class Texture : Object { }

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		/// <summary>No pixels are drawn here: a 1x1 blank PNG.</summary>
		public byte[] EncodeToPNG() => Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		internal Material() { }
		public Material(Material source) { renderQueue = source.renderQueue; properties = new Dictionary<string, object>(source.properties); }

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetFloat(string name, float value) => properties[name] = value;
		public void SetColor(string name, Color value) => properties[name] = value;
		public Color GetColor(string name) => properties.TryGetValue(name, out object v) && v is Color c ? c : Color.white;
		public void SetTextureOffset(string name, Vector2 value) => properties[name + "_ST.offset"] = value;
		public void SetTextureScale(string name, Vector2 value) => properties[name + "_ST.scale"] = value;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = { new Material() };
		bool instanced;

		public Material sharedMaterial
		{
			get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}
		/// <summary>Like Unity, the first read gives this renderer its own copies of its materials.</summary>
		public Material[] materials
		{
			get
			{
				if (!instanced) { sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray(); instanced = true; }
				return sharedMaterials;
			}
			set { sharedMaterials = value; instanced = true; }
		}
		public Material material
		{
			get => materials.Length > 0 ? materials[0] : null;
			set { sharedMaterial = value; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>A curve through its keys, linear between them (no tangents).</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public AnimationCurve() : this(new Keyframe(0, 0), new Keyframe(1, 1)) { }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return b.time == a.time ? b.value : a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>Java calls reach no phone here: they do nothing and return default. The UnityPlayer class gives an
	/// activity object whose calls do the same, so its Pay never confirms a purchase.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("activity") : default;
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

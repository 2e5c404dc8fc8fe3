// Stands in for UnityEngine's Object, GameObject, Component, Behaviour and MonoBehaviour with the life cycle (Awake, OnEnable, Start, OnDisable, OnDestroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool destroyed;

		public virtual string name { get => m_Name; set => m_Name = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) Lifecycle.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj)) Lifecycle.DestroyNow(obj);
		}

		public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null, null, false);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation, null, false);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_Active = true;
		/// <summary>Part of a loaded prefab (an asset): no life cycle, not in the scene.</summary>
		internal bool isAsset;
		/// <summary>Being built by the loader or Instantiate: life cycle waits until it is done.</summary>
		internal bool building;
		Transform m_Transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.gameObject = this;
			components.Add(m_Transform);
			building = Lifecycle.buildDepth > 0;
			isAsset = Lifecycle.buildingAsset;
			if (!isAsset) Lifecycle.AddRoot(this);
			if (building) Lifecycle.built.Add(this);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_Active;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.parentInternal)
					if (!t.gameObject.m_Active) return false;
				return !isAsset && !destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			Lifecycle.HierarchyChanged(this, was);
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return m_Transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			foreach (RequireComponent rc in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			if (!building && activeInHierarchy) Lifecycle.Activate(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
		public T GetComponentInChildren<T>() => m_Transform.ChildComponent<T>();
		public T[] GetComponentsInChildren<T>() => m_Transform.ChildComponents<T>();

		/// <summary>Finds an active object by name, or by path "a/b/c" (a leading "/" anchors at a root).</summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains('/'))
			{
				bool anchored = name.StartsWith("/");
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject go in Lifecycle.AllSceneObjects())
				{
					if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
					Transform t = go.transform;
					bool ok = true;
					for (int i = parts.Length - 2; i >= 0 && ok; i--)
					{
						t = t.parentInternal;
						ok = t != null && t.name == parts[i];
					}
					if (ok && (!anchored || t.parentInternal == null)) return go;
				}
				return null;
			}
			foreach (GameObject go in Lifecycle.AllSceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		/// <summary>Awake has run (or, for plain components, the object has been active once).</summary>
		internal bool awoken;
		/// <summary>OnEnable has run and OnDisable not yet.</summary>
		internal bool enabledState;
		/// <summary>Start has run.</summary>
		internal bool started;

		public GameObject gameObject { get => m_GameObject; internal set => m_GameObject = value; }
		public Transform transform => m_GameObject?.transform;
		public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }

		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_Enabled = true;

		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Lifecycle.EnabledChanged(this);
			}
		}
		/// <summary>
		/// This is internal here, while Unity's isActiveAndEnabled is public.
		/// </summary>
		internal bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (destroyed || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			coroutines.Add(co);
			Lifecycle.coroutines.Add(co);
			co.Step();
			return co;
		}
		/// <summary>
		/// This is internal here, while Unity's StopAllCoroutines is public.
		/// </summary>
		internal void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray()) c.Stop();
		}
	}

	/// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitFor;
		int resumeFrame;
		float resumeTime;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		internal bool AtEndOfFrame => waitFor is WaitForEndOfFrame;

		/// <summary>True when what it waits for has come (called in the frame's coroutine phases).</summary>
		internal bool Ready(bool endOfFrame)
		{
			if (done) return false;
			if (endOfFrame != AtEndOfFrame) return false;
			if (endOfFrame) return true;
			if (Time.frameCount < resumeFrame) return false;
			switch (waitFor)
			{
				case null: return true;
				case WaitForSeconds w: return Time.time >= resumeTime;
				case Coroutine c: return c.done;
				case WWW www: return www.isDone;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		/// <summary>Runs the coroutine until its next yield.</summary>
		internal void Step()
		{
			while (!done)
			{
				if (owner.destroyed || !owner.gameObject.activeInHierarchy) { Stop(); return; }
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Lifecycle.Report(e); Stop(); return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					waitFor = null;
					continue; // the outer routine goes on at once, as Unity's does after a nested one ends
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				waitFor = y;
				resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds ws) resumeTime = Time.time + ws.seconds;
				return;
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	/// <summary>
	/// The min and max are ignored in this stub. Unity's RangeAttribute keeps them as its min and
	/// max fields.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}

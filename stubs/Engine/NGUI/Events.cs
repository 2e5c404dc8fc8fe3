// Stands in for NGUI's EventDelegate, UIButton, UIEventTrigger and UICamera (the click path: UICamera.Click).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// A C# callback, or a method of a target named in the prefab (with its parameters, as NGUI's inspector sets them).
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	// As NGUI: an object, or the value of its field or property named by field (read at call time).
	[Serializable]
	public class Parameter
	{
		public Object obj;
		public string field;

		public object value
		{
			get
			{
				if (string.IsNullOrEmpty(@field)) return obj;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				PropertyInfo p = obj.GetType().GetProperty(@field, flags);
				return p != null ? p.GetValue(obj) : obj.GetType().GetField(@field, flags).GetValue(obj);
			}
		}
	}

	public MonoBehaviour target;
	public string methodName;
	public List<Parameter> parameters = new List<Parameter>();
	[NonSerialized] Callback mCallback;

	public EventDelegate() { }

	public EventDelegate(Callback call) { mCallback = call; }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		int count = parameters == null ? 0 : parameters.Count;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			foreach (MethodInfo m in type.GetMethods(flags))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != methodName || ps.Length != count) continue;
				object[] args = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++) args[i] = parameters[i].value;
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
				return true;
			}
		}
		Debug.LogError("EventDelegate: no method " + target.GetType().Name + "." + methodName + " taking " + count + " parameters");
		return false;
	}

	public override bool Equals(object obj)
	{
		EventDelegate del = obj as EventDelegate;
		if (del == null) return false;
		if (mCallback != null || del.mCallback != null) return Equals(mCallback, del.mCallback);
		return target == del.target && methodName == del.methodName;
	}

	public override int GetHashCode() => mCallback != null ? mCallback.GetHashCode() : (methodName ?? "").GetHashCode();

	// As NGUI: runs each delegate once even when one of them changes the list; a failing one is logged, the rest still run.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count;)
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try { del.Execute(); }
				catch (Exception ex) { Debug.LogException(ex); }
				if (i >= list.Count) break;
				if (list[i] != del) continue;
			}
			++i;
		}
	}

	public static void Add(List<EventDelegate> list, EventDelegate del)
	{
		foreach (EventDelegate d in list) if (d != null && d.Equals(del)) return;
		list.Add(del);
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// As NGUI: a button is off when it or its collider is off; switching it turns the collider (or, without one, itself).
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
		}
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;

	void OnEnable()
	{
		currentCamera = GetComponent<Camera>();
	}

	// An NGUI click on go: nothing when it is inactive or its collider is off; else every MonoBehaviour on it
	// gets OnClick(), as UICamera.Notify sends it (disabled ones too, like SendMessage).
	public static void Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			for (Type type = mb.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo m = type.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
				break;
			}
		}
	}
}

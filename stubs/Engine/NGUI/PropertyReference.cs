// Stands in for NGUI's PropertyReference: a component and the name of one of its public fields or properties.
using System;
using System.Reflection;
using UnityEngine;

[Serializable]
public class PropertyReference
{
	public Component target;
	public string name;

	public object Get()
	{
		if (target == null || string.IsNullOrEmpty(name)) return null;
		PropertyInfo p = target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
		if (p != null) return p.CanRead ? p.GetValue(target, null) : null;
		FieldInfo f = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public);
		return f != null ? f.GetValue(target) : null;
	}

	public bool Set(object value)
	{
		if (target == null || string.IsNullOrEmpty(name)) return false;
		PropertyInfo p = target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
		FieldInfo f = p == null ? target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public) : null;
		if (p == null && f == null) return false;
		if (!Convert(ref value, p != null ? p.PropertyType : f.FieldType))
		{
			Debug.LogError("Unable to convert " + (value == null ? "null" : value.GetType().ToString()) + " for " + target.GetType().Name + "." + name);
			return false;
		}
		if (f != null) f.SetValue(target, value);
		else if (p.CanWrite) p.SetValue(target, value, null);
		else return false;
		return true;
	}

	// NGUI's conversions: anything to string, string to int/float, float to int.
	static bool Convert(ref object value, Type to)
	{
		if (value == null) return !to.IsValueType;
		Type from = value.GetType();
		if (to.IsAssignableFrom(from)) return true;
		if (to == typeof(string)) { value = value.ToString(); return true; }
		if (to == typeof(int))
		{
			int i;
			if (from == typeof(string) && int.TryParse((string)value, out i)) { value = i; return true; }
			if (from == typeof(float)) { value = Mathf.RoundToInt((float)value); return true; }
		}
		else if (to == typeof(float))
		{
			float fl;
			if (from == typeof(string) && float.TryParse((string)value, out fl)) { value = fl; return true; }
		}
		return false;
	}
}

// Stands in for Unity's Instantiate: a deep copy of an object tree and of its components' serialized fields, references inside the tree remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly object NotCopied = new object();
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool worldSpace)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// An object outside a GameObject is copied shallowly here, so the clone shares its
				// lists and other referenced objects with the original; Unity copies a
				// ScriptableObject's serialized fields in full.
				Object copy = original is Material m ? new Material(m) : (Object)MemberwiseCopy(original);
				copy.destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Lifecycle.BeginBuild(false);
			try
			{
				GameObject root = CopyTree(src, map);
				root.name = src.name + "(Clone)";
				if (parent != null) root.transform.SetParent(parent, worldSpace);
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
				foreach (var pair in map.ToArray())
					if (pair.Key is Component from && !(from is Transform))
						CopyFields(from, pair.Value, map);
			}
			finally { Lifecycle.EndBuild(); }
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
			go.m_Active = src.m_Active;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children)
			{
				if (child.destroyed) continue;
				GameObject cc = CopyTree(child.gameObject, map);
				Lifecycle.RemoveRoot(cc);
				cc.transform.parentInternal = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		/// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized]; base classes too.</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				object v = CopyValue(f.GetValue(from), f.FieldType, map);
				if (v != NotCopied) f.SetValue(to, v);
			}
		}

		static object CopyValue(object v, Type declared, Dictionary<object, object> map)
		{
			// A null field stays null in this stub, whereas Unity's serializer gives a null field
			// of a plain serializable class a new empty object.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
			if (t.IsValueType) return Serializable(t) || t.Namespace == "UnityEngine" ? v : NotCopied;
			if (v is Array a)
			{
				Type et = t.GetElementType();
				Array copy = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), et, map);
					if (e == NotCopied) return NotCopied;
					copy.SetValue(e, i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.GetGenericArguments()[0];
				var copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
				{
					object e = CopyValue(item, et, map);
					if (e == NotCopied) return NotCopied;
					copy.Add(e);
				}
				return copy;
			}
			if (Serializable(t) && !typeof(Delegate).IsAssignableFrom(t))
			{
				object copy = NewInstance(t);
				CopyFields(v, copy, map);
				return copy;
			}
			return NotCopied;
		}

		static bool Serializable(Type t) => (t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace ?? "").StartsWith("System");

		/// <summary>A new object of a plain class: its parameterless constructor when it has one, else a bare one.</summary>
		internal static object NewInstance(Type t) =>
			t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object MemberwiseCopy(object o) => memberwiseClone.Invoke(o, null);
	}
}

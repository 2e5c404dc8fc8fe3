// Stands in for UnityEngine.Transform: the hierarchy and position/rotation/scale composed through the parent chain.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentInternal;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
		public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => parentInternal == null ? m_LocalPosition : parentInternal.TransformPoint(m_LocalPosition);
			set => m_LocalPosition = parentInternal == null ? value : parentInternal.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentInternal == null ? m_LocalRotation : parentInternal.rotation * m_LocalRotation;
			set => m_LocalRotation = parentInternal == null ? value : Quaternion.Inverse(parentInternal.rotation) * value;
		}
		internal Vector3 lossyScale => parentInternal == null ? m_LocalScale : Vector3.Scale(parentInternal.lossyScale, m_LocalScale);

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return parentInternal == null ? local : parentInternal.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentInternal != null) p = parentInternal.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		// ---- hierarchy ----

		public Transform parent { get => parentInternal; set => SetParent(value, true); }
		public int childCount => children.Count;

		internal void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this) return;
			if (ReferenceEquals(p, null) || p.destroyed) p = null;
			if (p == parentInternal) return;
			GameObject go = gameObject;
			bool was = go.activeInHierarchy;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			if (parentInternal != null) parentInternal.children.RemoveAll(c => ReferenceEquals(c, this));
			else Lifecycle.RemoveRoot(go);
			parentInternal = p;
			if (p != null) p.children.Add(this);
			else Lifecycle.AddRoot(go);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Lifecycle.HierarchyChanged(go, was);
		}

		public Transform GetChild(int index) => children[index];

		/// <summary>Finds a child (active or not) by name or by path "a/b".</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part == "") continue;
				Transform next = null;
				foreach (Transform c in t.children)
					if (!c.destroyed && c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);

		/// <summary>
		/// Walks a copy of the child list taken when enumeration starts, so children moved or added
		/// during the loop don't change it; Unity's enumerator walks the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		// ---- components in the tree ----

		internal T ChildComponent<T>(bool includeInactive = false)
		{
			foreach (GameObject go in Lifecycle.Tree(gameObject))
				if (includeInactive || go.activeInHierarchy || go.isAsset)
				{
					T c = go.GetComponent<T>();
					if (c != null) return c;
				}
			return default;
		}
		internal Component ChildComponent(Type type)
		{
			foreach (GameObject go in Lifecycle.Tree(gameObject))
				if (go.activeInHierarchy || go.isAsset)
				{
					Component c = go.GetComponent(type);
					if (c != null) return c;
				}
			return null;
		}
		internal T[] ChildComponents<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (GameObject go in Lifecycle.Tree(gameObject))
				if (includeInactive || go.activeInHierarchy || go.isAsset) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}
		internal T ParentComponent<T>()
		{
			for (Transform t = this; t != null; t = t.parentInternal)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}
	}
}

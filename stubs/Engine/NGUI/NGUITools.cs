// Stands in for NGUI's NGUITools (AddChild) and Localization (the chosen language).
using UnityEngine;

public static class NGUITools
{
	// As NGUI: a copy of prefab put under parent at its origin, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}

public static class Localization
{
	// NGUI loads this language's texts and tells the labels; src/ localizes no text by key, so the value is only kept.
	public static string language { get; set; }
}

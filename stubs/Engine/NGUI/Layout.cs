// Stands in for NGUI's UIPanel, UIScrollView and UIGrid: clip values kept, grids lay out their children, no drawing.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	public Vector2 clipOffset;
	public Vector4 baseClipRegion;
	[SerializeField] float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public void SetRect(float x, float y, float width, float height)
	{
		baseClipRegion = new Vector4(x, y, width, height);
	}
}

public class UIScrollView : MonoBehaviour
{
	// NGUI stops the SpringPanel that eases the view back; nothing springs here.
	public void DisableSpring() { }
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;

	void Start()
	{
		Reposition();
	}

	// As NGUI (horizontal): the active children, in hierarchy order, fill rows of maxPerLine cells (0: one row) from the top left.
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

// Stands in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UILabel, UITexture, UIInput, UISpriteAnimation): values only, no drawing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public Color color = Color.white;
	public int depth;
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }

	public int width
	{
		get { return mWidth; }
		set { if (keepAspectRatio != AspectRatioSource.BasedOnHeight) SetDimensions(value, mHeight); }
	}

	public int height
	{
		get { return mHeight; }
		set { if (keepAspectRatio != AspectRatioSource.BasedOnWidth) SetDimensions(mWidth, value); }
	}

	// As NGUI: a kept aspect ratio drives the other side; a free widget takes its ratio from its size.
	void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
		if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
		else if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
		else aspectRatio = mWidth / (float)mHeight;
	}

	// NGUI sizes the widget to its art; there is no art here, so the size stays.
	public virtual void MakePixelPerfect() { }
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	public Flip flip = Flip.Nothing;
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] string mValue = "";

	// As NGUI: the typed value shows in the input's label.
	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; if (label != null) label.text = mValue; }
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	// NGUI plays the atlas sprites named with this prefix; there is no atlas here.
	public string namePrefix = "";
}

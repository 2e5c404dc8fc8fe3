using UnityEngine;

/// <summary>
/// Colours of the three background layers of a button (bg1 outer, bg2 middle, bg3 top) for each
/// button state: blue for an available action, orange for a purchase, grey for a disabled one.
/// </summary>
public class ButtonBgColor {

	public enum ColorType {
		Blue,
		Grey,
		Orange,
	}

	public enum BgPos {
		bg1,
		bg2,
		bg3,
	}

	public static Color GetColor(ColorType type, BgPos pos){
		switch (type) {
		case ColorType.Blue:
			return pos == BgPos.bg1 ? new Color (20f / 255, 70f / 255, 140f / 255) : (pos == BgPos.bg2 ? new Color (40f / 255, 120f / 255, 210f / 255) : new Color (90f / 255, 170f / 255, 250f / 255));
		case ColorType.Orange:
			return pos == BgPos.bg1 ? new Color (150f / 255, 70f / 255, 10f / 255) : (pos == BgPos.bg2 ? new Color (230f / 255, 120f / 255, 20f / 255) : new Color (255f / 255, 180f / 255, 60f / 255));
		default:
			return pos == BgPos.bg1 ? new Color (60f / 255, 60f / 255, 60f / 255) : (pos == BgPos.bg2 ? new Color (100f / 255, 100f / 255, 100f / 255) : new Color (140f / 255, 140f / 255, 140f / 255));
		}
	}
}

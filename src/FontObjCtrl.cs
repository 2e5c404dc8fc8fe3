/*
 * Builds a floating number out of per-character sprites and animates it away before handing the
 * object back to GameObjectPool. Create picks a sprite prefix and base scale from the font type
 * and reuses or adds one child sprite per character. It lays them out left to right, then shifts
 * the row so it is centred. StartSelf must follow Create because it reads the stored font type;
 * its scale tween finishes into ScaleOver, which moves and fades the object and ends in
 * DestorySelf.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>显示到UI的字；
/// </summary>
public class FontObjCtrl : MonoBehaviour {
	/// <summary>数字素引</summary>
	private List<GameObject> _fonts = new List<GameObject>();

	private TweenScale _ts;
	private TweenAlpha _ta;

	private Font_Type_Enum _fontType;
	private GameObject _criObj;
	private float _oneWidth = 20;
	void Awake() {
		_ta = GetComponent<TweenAlpha>();
		_ts = GetComponent<TweenScale>();
		// The callback is registered once here, so every finished scale tween continues into the
		// move-and-fade stage each time the object is reused from the pool.
		_ts.SetOnFinished(new EventDelegate(this, "ScaleOver"));
	}

	#region 创建及传参
	public void Create(string text, Font_Type_Enum fontType) {
		if (text.Length > 500) {
			DebugEx.LogError("FontObjCtrl isLong!");
			return;
		}
		_oneWidth = 20;
		_fontType = fontType;
		/// <summary>不用再删除克隆的公告牌，直接隐藏，使用时激活即可，当总个格式不大于初始化克隆的数量时；性能提高</summary>
		string str = string.Empty;
		if (_fontType == Font_Type_Enum.E_Nor) {
			str = "nor_";
		} else if (_fontType == Font_Type_Enum.E_Gold) {
			str = "gold_";
		} else if (_fontType == Font_Type_Enum.E_Cri) {
			str = "cri_";
		}
		if (_fontType == Font_Type_Enum.E_Cri) {
			_oneWidth = 26;
			gameObject.transform.localScale = Vector3.one * 3;
			if (_criObj == null) {
				_criObj = ResourceManager.ShareInstance.LoadSyncInstantiate("Effects/UI/CriObj", new Vector3(-60, 0, 0)) as GameObject; 
			}
			_criObj.SetActive(true);
			_criObj.transform.parent = transform;
			_criObj.transform.localScale = Vector3.one * 0.5f;
			_criObj.transform.localPosition = new Vector3(20, 30, 0);
		} else {
			gameObject.transform.localScale = Vector3.one * 2;
		}

		// All pooled sprites are hidden first so leftovers from a longer earlier text stay
		// invisible; the layout loop re-activates only as many as it needs.
		for (int i = 0; i < _fonts.Count; i++) {
			_fonts[i].SetActive(false);
		}

		// Ends holding the index of the last character that is neither a digit nor a dot. If there
		// is none it stays -10, which no loop index can match.
		int decimalPointIndex = -10;
		for (int i = 0; i < text.Length; i++) {
			char charText = text[i];
			string strText = charText + string.Empty;
			if (Tools.IsNumber(strText) || strText.Equals(".")) {
				continue;
			}
			decimalPointIndex = i;
		}

		float tX = 0;
		for (int i = 0; i < text.Length; i++) {
			char charText = text[i];
			GameObject obj = null;
			// Sprites are reused by position; a new one is instantiated only when this text is
			// longer than any shown before.
			if (i > _fonts.Count - 1) {
				obj = ResourceManager.ShareInstance.LoadSyncInstantiate("Effects/UI/FontItem", new Vector3(tX, 0, 0)) as GameObject;
				_fonts.Add(obj);
				obj.transform.parent = transform;
				obj.transform.localScale = Vector3.one;
			} else {
				obj = _fonts[i];
				obj.SetActive(true);
			}

			obj.transform.localPosition = new Vector3(tX, 0, 0);

			UISprite uiSprite = obj.GetComponent<UISprite>();
			string needStr = charText + string.Empty;
			string toSpriteName = GetStringByString(needStr);
			uiSprite.spriteName = str + toSpriteName;
			uiSprite.depth = _fontType == Font_Type_Enum.E_Gold ? 2 : 1;
			// Worked example, normal font, "12.5k": decimalPointIndex is 4. The advances are 20,
			// 20, 16 for the dot, then 24 for '5' and 24 for 'k', so tX ends at 104.
			if (needStr.Equals(".")) {
				tX += _oneWidth * 0.8f;
			} else if (i == decimalPointIndex - 1 || i == decimalPointIndex) {
				tX += _oneWidth * 1.2f;
			} else {
				tX += _oneWidth;
			}
		}


		// Shifting by half the total width centres the row: with tX 104 every sprite moves 52
		// left. The critical marker moves by the same amount so it keeps its place beside the
		// text.
		float moveX = tX / 2;
		for (int i = 0; i < _fonts.Count; i++) {
			Vector3 v = _fonts[i].transform.localPosition;
			v.x -= moveX;
			_fonts[i].transform.localPosition = v;
		}
		if (_criObj != null) {
			Vector3 v = _criObj.transform.localPosition;
			v.x -= moveX;
			_criObj.transform.localPosition = v;
		}
	}

	#endregion

	#region 开始动画以及结束销毁
	public void StartSelf() {
		_ts.ResetToBeginning();
		if (_fontType == Font_Type_Enum.E_Cri) {
			_ts.from = new Vector3(4.5f, 4.5f, 4.5f);
			_ts.to = new Vector3(3, 3, 3);
		} else {
			_ts.from = new Vector3(3.5f, 3.5f, 3.5f);
			_ts.to = new Vector3(2, 2, 2);
		}
		_ts.PlayForward();
		/// <summary>金币缩放时并不淡出</summary>
		if (_fontType != Font_Type_Enum.E_Gold) {
			_ta.ResetToBeginning();
			_ta.from = 1;
			_ta.to = 0;
			_ta.PlayForward();
		}
	}

	private void ScaleOver() {
		StartCoroutine(WaitForMove(0));
	}

	System.Collections.IEnumerator WaitForMove(float time) {
		yield return new WaitForSeconds(time);
		///<summary>移动之前先将alpha恢复为1</summary>
		GetComponent<UIWidget>().alpha = 1;
		// Gold flies to (0, 651, 0) over one second and then triggers the coin animation. Other
		// types drift by (180, 100) over half a second with no finish callback.
		float tempTime = _fontType == Font_Type_Enum.E_Gold ? 1f : 0.5f;
		TweenPosition tp = UITweener.Begin<TweenPosition>(this.gameObject, tempTime, 0);
		tp.from = this.transform.localPosition;
		tp.to = _fontType == Font_Type_Enum.E_Gold ? new Vector3(0, 651, 0) : this.transform.localPosition + new Vector3(180, 100, 0);
		tp.onFinished.Clear();
		tp.SetOnFinished(_fontType == Font_Type_Enum.E_Gold ? new EventDelegate(() => {
			MainGameTitleManager.ShareInstance.GetCoinAnimation();
		}) : null);
		tp.PlayForward();

		// For gold the fade waits one second so it begins after the flight; otherwise it runs
		// alongside the move. Its finish returns the object to the pool.
		float waitTime = _fontType == Font_Type_Enum.E_Gold ? 1 : 0;
		_ta.ResetToBeginning();
		_ta.from = 1;
		_ta.to = 0;
		_ta.duration = 0.5f;
		_ta.delay = waitTime;
		_ta.SetOnFinished(new EventDelegate(() => {
			DestorySelf();
		}));
		_ta.PlayForward();

	}

	#endregion

	#region 工具函数
	/// <summary>
	/// Maps one character to the sprite suffix that follows the type prefix. Digits and b, e, k, m,
	/// t map to themselves, '.' to "p" and '+' to "plus". Anything else gives an empty suffix.
	/// </summary>
	public string GetStringByString(string str) {
		if (string.IsNullOrEmpty(str)) {
			return string.Empty;
		}
		if (Tools.IsNumber(str)) {    //是数字
			return str;
		}
		if (str.Equals("b")) {	     //b
			return "b";
		}
		if (str.Equals("e")) {        //e
			return "e";
		}
		if (str.Equals("k")) {        //k
			return "k";
		}
		if (str.Equals("m")) {        //m
			return "m";
		}
		if (str.Equals(".")) {        //。
			return "p";
		}
		if (str.Equals("+")) {        //+
			return "plus";
		}
		if (str.Equals("t")) {       //t
			return "t";
		}
		return string.Empty;
	}

	/// <summary>动画播放完毕销毁当前公告牌</summary>
	private void DestorySelf() {
		if (_criObj != null) {
			_criObj.SetActive(false);
		}
		/// <summary>删除冗余组件；使下次调用相同组件之前不受影响</summary>
		Destroy(GetComponent<TweenPosition>());
		GetComponent<UIWidget>().alpha = 1;
		GameObjectPool.ShareInstance.Destory(Pool_Type_Enum.E_FontObj, this.gameObject);
	}
	#endregion
}

/*
 * Runs the PK countdown and reports the result. While PkManager is in E_Pk, OnUpdate drains
 * _tempTime from BoardData._pkTime and redraws the fill sprite and the timer label. At zero it
 * moves PkManager to E_WaitOver, stops the heroes and calls SubmitPK, which posts userId and the
 * win flag. HttpAction stores the before and after rank values in Tags, opens PKOverTimeManager
 * under the same parent and releases this title; any other code, a timeout or an error returns to
 * the main scene.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// PK倒计时，结束后提交战斗数据
/// </summary>
public class PKGameTitleCtrl : BaseUI 
{
	public static GameObject Create(GameObject parent)
	{
		GameObject gameObject = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/PKGameTitle"));
        PKGameTitleCtrl _pkGameTitleCtrl = gameObject.GetComponent<PKGameTitleCtrl>();
        // InitUI must run before the first OnUpdate, since it caches the sprite and label and
        // loads the full duration.
        _pkGameTitleCtrl.InitUI();
        return _pkGameTitleCtrl.gameObject;
	}

	// UI初始化
	public void InitUI()
    {
		_sprite = this["BossTime"].target.gameObject.GetComponent<UISprite>();
		_label = this["BossTimeLabel"].target.gameObject.GetComponent<UILabel>();
		this.UIState = UIDefine.UI_State_Enum.E_Ready;
        _tempTime = MonoSingleton<BoardData>.ShareInstance._pkTime;
	}

    private float _tempTime;
    private UISprite _sprite;
    private UILabel _label;

	protected override void OnUpdate(float at)
    {
		if (PkManager.ShareInstance._state == PK_State_Enum.E_Pk)
        {
		    this._tempTime -= at;
		    // The fill is the remaining share of the full time, e.g. 15 of 30 seconds gives 0.5.
		    this._sprite.fillAmount = this._tempTime / MonoSingleton<BoardData>.ShareInstance._pkTime;
		    // Times under ten get an extra zero, e.g. 8.5 shows "0:08.50" and 25.3 shows
		    // "0:25.30".
		    this._label.text = (this._tempTime < 10f ? "0:0" : "0:") + this._tempTime.ToString("f2");

		    if (this._tempTime <= 0f)
            {
			    this._tempTime = 0f;
			    this._sprite.fillAmount = 0f;
			    this._label.text = "0:00.00";
			    // Leaving E_Pk before submitting keeps this branch from running again, so SubmitPK
			    // is sent once.
			    PkManager.ShareInstance._state = PK_State_Enum.E_WaitOver;

			    PkManager.ShareInstance.StopHero();
                
                this._tempTime = 0f;

			    SubmitPK();
		    }
        }
    }

	// 提交英雄数据
	private void SubmitPK()
	{
		DebugEx.Log ("提交战斗数据");
		BigNumber _bigNumber1 = new BigNumber(PkManager.ShareInstance._hero1._allAttack.ToString());
		BigNumber _bigNumber2 = new BigNumber(PkManager.ShareInstance._hero2._allAttack.ToString());

		bool isWin = false;
		// A tie in total attack counts as a win for hero1. Tags.isWin carries the result to
		// PKOverTimeManager.
		if (PkManager.ShareInstance._hero1._allAttack >= PkManager.ShareInstance._hero2._allAttack)
		{
			isWin = true;
		}
		Tags.isWin = isWin;

		Dictionary<string, string> _params = new Dictionary<string, string>();
		_params.Add("userId",Tags.MHttpPlayer.userId.ToString());
		_params.Add("isWin",isWin ? "1" : "0");

		HttpEvent _httpEvent = new HttpEvent(URLCreate.OverPK, _params, Http_Send_Enum.E_Post, HttpAction, HttpTimeOutAction, HttpErrorAction, Tags.MHttpPlayer.userId,(int)HttpAction_Enum.E_OverPK);
		MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(_httpEvent);
	}
	
	private void HttpAction(int handlerId,string str)
	{
		if (handlerId == (int)HttpAction_Enum.E_OverPK)
		{
			Dictionary<string, object> _dic = Json.Deserialize(str) as Dictionary<string, object>;
			string code = _dic["code"].ToString();
			if (code.Equals("200"))
            {
				// Rank, sub-rank and point from MRankPlayer are kept as the before-match values
				// that PKOverTimeManager animates from.
				Tags.rankLv1 = Tags.MRankPlayer.rankLv;
				Tags.srankLv1 = Tags.MRankPlayer.srankLv;
				Tags.point1 = Tags.MRankPlayer.point;
				DebugEx.Log ("战斗数据提交成功!");
				Tags._pkId = _dic["pk_id"].ToString();
				Tags._pkResult.Clear();
				
				// Only the first element of dataList is read. Its keys are copied into _pkResult,
				// which must hold rankLv, srankLv and point here, and upRank and downRank for the
				// results panel.
				List<object> _objectList = _dic["dataList"] as List<object>;
				Dictionary<string, object> _item = _objectList[0] as Dictionary<string, object>;
				foreach (KeyValuePair<string, object> _element in _item)
				{
					Tags._pkResult.Add(_element.Key,_element.Value);
				}
				
				Tags.rankLv2 = int.Parse(Tags._pkResult["rankLv"].ToString());
				Tags.srankLv2 = int.Parse(Tags._pkResult["srankLv"].ToString());
				Tags.point2 = int.Parse(Tags._pkResult["point"].ToString());
				DebugEx.Log ("r1:" + Tags.rankLv1 + "," + Tags.srankLv1 + "," + Tags.point1 + ">>r2:" + Tags.rankLv2 + "," + Tags.srankLv2 + "," + Tags.point2);
                PKOverTimeManager.ShowPKOverTimeManager(this.transform.parent.gameObject);
				Release();
			}
			else
			{
				Singleton<SceneManager>.ShareInstance.ChangeScene(UIDefine.Scene_Type_Enum.E_Main);
			}
		}
	}
	
	private void HttpTimeOutAction(int handlerId)
	{
		Singleton<SceneManager>.ShareInstance.ChangeScene(UIDefine.Scene_Type_Enum.E_Main);
	}
	
	private void HttpErrorAction(int handlerId)
	{
		Singleton<SceneManager>.ShareInstance.ChangeScene(UIDefine.Scene_Type_Enum.E_Main);
	}
}

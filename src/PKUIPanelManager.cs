/*
 * Drives the PK lobby panel: on open it shows the player's rank, points, win rate and buffs, then
 * posts a top-three request. HttpAction branches on handler id: 1 fills Tags._rankTops, shows the
 * top three and their models, marks the panel ready and runs the weekly gift check; 2 is the match
 * reply, which stores the opponent and changes to the PK scene. PKClick does nothing until reply 1
 * has been handled. OpenGift starts a countdown that OnUpdate advances by frame time. The static
 * ShareInstance lets the popup restore this panel's camera.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MiniJSON;
public class PKUIPanelManager : BaseUI
{
	public RankBoxShow _boxShow;
	/// <summary>
	/// _needTime turns on the countdown; _tempTime is a local clock seeded from server time and
	/// advanced each update; _endTime is when the reward period ends.
	/// </summary>
	bool _needTime = false;
	DateTime _endTime;
	DateTime _tempTime;
	GiftDB giftDB;

	private static PKUIPanelManager _instance;
	/// <summary>
	/// Stays false until the top-three reply succeeds, which blocks PKClick before _rankTops is
	/// filled.
	/// </summary>
	private bool _isReady = false;

	[SerializeField]
	private List<UILabel> _topLabelNames = null;
	[SerializeField]
	private List<UILabel> _topLabelDps = null;

	public static PKUIPanelManager ShareInstance
	{
		get
		{
			return _instance;
		}
	}

	protected override void OnAwake ()
	{
		base.OnAwake ();
		_instance = this;
	}
	

	public static GameObject ShowPKUIPanel()
	{ 
		// At guide step 11, opening this panel saves step 12 and advances the guide.
		if(GuideManager.ShareInstance.GuideIndex == 11)
		{
			GuideManager.ShareInstance.SaveGuideIndex(12);
			GuideManager.ShareInstance.GuideShowNext();
		}
		GameManager.ShareInstance.MLightPK.SetActive(true);
		Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_PKUIPanel,false);
		PKUIPanelManager panel =  Singleton<UIManager>.ShareInstance.GetGameObjectByUIType<PKUIPanelManager>(UIDefine.UI_Type_Enum.E_PKUIPanel);
		panel.name = "PKUIPanel"; 
		panel.InitUI();
		panel.UIState = UIDefine.UI_State_Enum.E_Ready;
		return panel.gameObject;
	}

	public void InitUI()
	{
		PlayerCtrl.ShareInstance.ChangePkIdle(true);
		this["point"].Set(Tags.MRankPlayer.point.ToString()+"胜点");

		string rankAndSrank = Tags.GetStringByRankLvAndSRankLv(Tags.MRankPlayer.rankLv,Tags.MRankPlayer.srankLv,Tags.MRankPlayer.point);
		// Box index is 6 minus rank level, so rank level 1 shows box 5 and level 5 shows box 1.
		_boxShow.ShowBox(6-Tags.MRankPlayer.rankLv);
		this["rank"].Set(rankAndSrank);
		// 95 points fills the bar, and the fraction is clamped only above 1. Example: 38 points
		// gives 0.4, so the marker x is -185 + 361 × 0.4 = -40.6.
		float percent = (float)Tags.MRankPlayer.point/95.0f;
		if(percent>1)
			percent = 1;
		this["rankImg"].Set(percent);
		Vector3 newPos = new Vector3((-185+361*percent),2,0);
		this["rankLine"].target.gameObject.transform.localPosition = newPos;
		this["name"].Set(Tags.MHttpPlayer.name);
		BigNumber heroDps = new BigNumber(Tags.MHttpPlayer.heroDps);
		BigNumber leadDps = new BigNumber(Tags.MHttpPlayer.leadDps);
		this["dps"].Set((heroDps+leadDps).ToHeString());

		int win = Tags.MRankPlayer.win;
		// s is total games; the zero check avoids dividing by zero. Example: 3 wins of 4 shows
		// "3/4(75%)".
		int s = Tags.MRankPlayer.win+Tags.MRankPlayer.lose;
		if(s!=0)
		{
			float p = ((float)win/s)*100f;
			string result = win+"/"+s+"("+p+"%)";
			this["rankValue"].Set(result);
		}
		else
		{
			this["rankValue"].Set("0/0(0%)");
		}
		List<DyCanBuff> _dyCanBuffs = MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetObjects ();
		
		if (_dyCanBuffs != null && _dyCanBuffs.Count > 0) {
			// Buff j goes to child j of "canbuffs", so that container needs at least as many
			// children as there are saved buffs.
			for (int j = 0; j < _dyCanBuffs.Count; j++) {
				CanBuffCtrl.ShowCanBuff (this["canbuffs"].target.transform.GetChild (j).gameObject, _dyCanBuffs [j], null);
			}
		}

		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		Dictionary<string,string> dic = new Dictionary<string, string>();
		// Handler id 1 routes this reply to the top-three branch of HttpAction.
		HttpEvent httpEvent = new HttpEvent(URLCreate.Top3, dic, Http_Send_Enum.E_Post, HttpAction,
		                                 HttpTimeOutAction, HttpErrorAction, Tags.MHttpPlayer.userId, 1);
		MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(httpEvent);
		//DataRecorder
		DataRecorder.Begin("打开PK界面");
		int total = Tags.MRankPlayer.win+Tags.MRankPlayer.lose;
		// With five or fewer games the label shows win and lose counts. After that, points at 0 or
		// at least 95 show upRank and downRank under one of two labels, and any other point value
		// clears the label.
		if(total<=5)
		{
			this["saishi"].Set("定位赛(胜/负):"+Tags.MRankPlayer.win+"/"+Tags.MRankPlayer.lose);
		}
		else
		{
			if(Tags.MRankPlayer.point == 0)
			{
				this["saishi"].Set("保级赛(胜/负):"+Tags.MRankPlayer.upRank+"/"+Tags.MRankPlayer.downRank);
			}else if(Tags.MRankPlayer.point>=95)
			{
				this["saishi"].Set("晋级赛(胜/负):"+Tags.MRankPlayer.upRank+"/"+Tags.MRankPlayer.downRank);
			}else
			{
				this["saishi"].Set(string.Empty);
			}
		}
	}

	/// <summary>
	/// With no saved record, the current server time is stored as the claim date and nothing is
	/// granted. Otherwise the period starts 7 days before the reward time R, and a last claim at or
	/// after that start counts as claimed. Example: a claim at R minus 3 days is claimed; a claim
	/// at R minus 8 days calls GetGift.
	/// </summary>
	private void OpenGift()
	{
		bool need = false;
		giftDB = MonoSingleton<DBManager>.ShareInstance.MGiftDBService.GetGiftDB();
		
		if(giftDB == null)
		{
			giftDB = new GiftDB();
			DebugEx.Log ("第一次");
			need = false;
			DateTime timeNow = System.Convert.ToDateTime(Tags.MHttpPlayer.systemTime);
			DateTime rewardTime = DateTime.Parse(Tags._data.displayRef);
			_tempTime = timeNow;
			_endTime = rewardTime;
			_needTime = true;
			string nowDate = Tags.MHttpPlayer.systemTime;
			giftDB.getDate = nowDate;
			MonoSingleton<DBManager>.ShareInstance.MGiftDBService.Insert(giftDB);
		}
		else
		{
			string str = giftDB.getDate;
			DateTime lastGetTime = System.Convert.ToDateTime(str);
			DateTime timeNow = System.Convert.ToDateTime(Tags.MHttpPlayer.systemTime);

			DateTime rewardTime = DateTime.Parse(Tags._data.displayRef);
			DateTime periodStart = rewardTime.AddDays(-7);
			_tempTime = timeNow;
			_endTime = rewardTime;
			// If today is the reward day and its time has already passed, the countdown moves on
			// to the next period, 7 days later.
			if(_endTime.Year == _tempTime.Year && _endTime.Month == _tempTime.Month && _endTime.Day == _tempTime.Day && _tempTime.CompareTo(_endTime)>0)
			{
				_endTime = _endTime.AddDays(7);
			}
			
			_needTime = true;
			if(lastGetTime.CompareTo(periodStart)>=0)
			{
				DebugEx.Log("已经领取");
				need = false;
			}
			else
			{
				DebugEx.Log("未领取");
				need = true;
			}
		}
		
		if (need)
			GetGift();
	}
	/// <summary>
	/// Undoes what opening set up: hides the PK light and turns PK idle off.
	/// </summary>
	protected override void OnRelease ()
	{
		base.OnRelease ();
		GameManager.ShareInstance.MLightPK.SetActive(false);
		PlayerCtrl.ShareInstance.ChangePkIdle(false);
	}

	public void CloseClick()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick ();	
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		// The scene must contain PlayerPK1 to PlayerPK3, found by name; this hides the models that
		// ShowTOP3 set up.
		for(int i = 1;i<=3;i++)
		{
			GameObject temPK = GameObject.Find("PlayerPK"+i);
			PlayerPKCtrl temPPC = temPK.GetComponent<PlayerPKCtrl>();
			temPPC.CloseByPlayerShow();
		}
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_PKUIPanel);
	}

	public void PKClick()
	{
		// Ignored until the top-three reply is handled. The mask shown here is hidden on failure,
		// timeout or error, while success changes scene.
		if(!_isReady)
			return;
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick ();
		SingleMaskManager.ShareInstance.Show();
		Dictionary<string,string> dic = new Dictionary<string, string>();
		HttpEvent httpEvent = new HttpEvent(URLCreate.ReadyPK, dic, Http_Send_Enum.E_Post, HttpAction,
		                                HttpTimeOutAction, HttpErrorAction, Tags.MHttpPlayer.userId, 2);
		MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(httpEvent);
	}

	void HttpAction(int handlerId, string str)
	{
		if (handlerId == 1) {
			// Cleared first so the list holds only this reply's entries.
			Tags._rankTops.Clear();
			Dictionary<string,object> allDic = Json.Deserialize(str) as Dictionary<string,object>;
			string codestr = allDic["code"].ToString();
			if(codestr.Equals("200"))
			{
				List<object> dataList = allDic["dataList"] as List<object>;
				for(int i = 0;i<dataList.Count;i++)
				{
					Dictionary<string,object> dic = dataList[i] as Dictionary<string,object>;
					HttpPlayer httpPlayer = JsonTools.ConvertJsonHttpPlayerLogin(dic);
					int rankLv = int.Parse(dic["rankLv"].ToString());
					int srankLv = int.Parse(dic["srankLv"].ToString());
					int point = int.Parse(dic["point"].ToString());
					
					httpPlayer.rankLv = rankLv;
					httpPlayer.srankLv = srankLv;
					httpPlayer.point = point;
					Tags._rankTops.Add(httpPlayer);
				}
				ShowTOP3();
				// _isReady is set after ShowTOP3, and OpenGift runs last because GetGift reads
				// _rankTops.
				_isReady = true;
				OpenGift();
			}
		} else if (handlerId == 2) {
			Dictionary<string,object> allDic = Json.Deserialize(str) as Dictionary<string,object>;
			string codestr = allDic["code"].ToString();
			if(codestr.Equals("200"))
			{
				List<object> dataList = allDic["dataList"] as List<object>;
				// Only the first entry is read, as the opponent.
				Dictionary<string,object> dataDic = dataList[0] as Dictionary<string,object>;
				HttpPlayer httpPlayer = JsonTools.ConvertJsonHttpPlayerLogin(dataDic);
				int rankLv = int.Parse(dataDic["rankLv"].ToString());
				int srankLv = int.Parse(dataDic["srankLv"].ToString());
				int point = int.Parse(dataDic["point"].ToString());

				Tags.MRankOtherPlayer = httpPlayer;
				Tags.MRankOtherPlayer.point = point;
				Tags.MRankOtherPlayer.rankLv = rankLv;
				Tags.MRankOtherPlayer.srankLv = srankLv;
				ShowCameraFlag(false);
				MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel  = false;
				// All UIs are closed and all message listeners removed before the scene changes to
				// PK.
				Singleton<UIManager>.ShareInstance.CloseAll();
				Singleton<MessageManager>.ShareInstance.RemoveAllListener();
				Singleton<SceneManager>.ShareInstance.ChangeScene(UIDefine.Scene_Type_Enum.E_PK);
			}
			else 
			{
				ShowCameraFlag(false);
				InfoPopupPanelCtrl.CreateSelf("提示","PK异常,请稍后再试!");
				DebugEx.Log("匹配失败 稍后再试!");
				SingleMaskManager.ShareInstance.Hide();

			}
		}
	}

	/// <summary>
	/// Timeout and error handle both handler ids the same way: they hide the mask and close this
	/// panel.
	/// </summary>
	void HttpTimeOutAction(int handlerId)
	{
		DebugEx.Log("网络超时!");
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel  = false;
		SingleMaskManager.ShareInstance.Hide();
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_PKUIPanel);
	}
	void HttpErrorAction(int handlerId)
	{
		DebugEx.Log("网络错误!");
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel  = false;
		SingleMaskManager.ShareInstance.Hide();
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_PKUIPanel);
	}

	private void ShowTOP3()
	{
		// Reads entries 0 to 2, so _rankTops needs at least three entries.
		for(int i = 0;i<3;i++)
		{
			_topLabelNames[i].text = Tags._rankTops[i].name;
			BigNumber heroDps = new BigNumber(Tags._rankTops[i].heroDps);
			BigNumber leadDps = new BigNumber(Tags._rankTops[i].leadDps);
			BigNumber all = heroDps+leadDps;
			_topLabelDps[i].text = all.ToHeString();
		}

		for(int i = 1;i<=3;i++)
		{
			// Fields 0 to 3 of the comma-separated equipment string are parsed as ints for model
			// i; for example "3,7,1,12" passes 3, 7, 1 and 12.
			string [] temEquip = Tags._rankTops[i-1].equipment.Split(',');
			GameObject temPK = GameObject.Find("PlayerPK"+i);
			PlayerPKCtrl temPPC = temPK.GetComponent<PlayerPKCtrl>();
			temPPC.InitByPlayerShow(int.Parse(temEquip[0]),int.Parse(temEquip[1]),int.Parse(temEquip[2]),int.Parse(temEquip[3]));
		}
	}
	public void ClickGift()
	{
		ShowCameraFlag(false);
		PKGiftPopup.ShowPKGiftPopup(this.transform.parent.gameObject);
	}

	public void ShowCameraFlag(bool flag)
	{
		this["camera"].target.gameObject.SetActive(flag);
	}

	private void GetGift()
	{
		DebugEx.Log("领取奖励");
		string [] temStr = new string[2];
		// Top-three placement is checked first, by userId, giving reward keys "1" to "3";
		// otherwise rank level 1 to 5 gives "10" to "50".
		if(Tags._rankTops[0].userId == Tags.MHttpPlayer.userId)
		{
			temStr = GetRewards("1");
		}else if(Tags._rankTops[1].userId == Tags.MHttpPlayer.userId)
		{
			temStr = GetRewards("2");
		}else if(Tags._rankTops[2].userId == Tags.MHttpPlayer.userId)
		{
			temStr = GetRewards("3");
		}
		else if(Tags.MRankPlayer.rankLv == 1)
		{
			temStr = GetRewards("10");
		}else if(Tags.MRankPlayer.rankLv == 2)
		{
			temStr = GetRewards("20");
		}else if(Tags.MRankPlayer.rankLv == 3)
		{
			temStr = GetRewards("30");
		}else if(Tags.MRankPlayer.rankLv == 4)
		{
			temStr = GetRewards("40");
		}else if(Tags.MRankPlayer.rankLv == 5)
		{
			temStr = GetRewards("50");
		}

		// The reward description is passed as the id string and displayRef as the count string,
		// matching what the popup's gift branch parses.
		PKPopupAllManager.Create(PKPopup_Type_Enum.E_Gift,temStr[0],temStr[1]);
		
		GiftDB tem = MonoSingleton<DBManager>.ShareInstance.MGiftDBService.GetGiftDB();
		if(tem == null){
			tem = new GiftDB();
		}
		string nowDate = Tags.MHttpPlayer.systemTime;
		tem.getDate = nowDate;
		// An id of 0 is treated as an unsaved row and inserted; any other id is updated.
		if(tem.id == 0)
		{
			MonoSingleton<DBManager>.ShareInstance.MGiftDBService.Insert(tem);
		}else
		{
			MonoSingleton<DBManager>.ShareInstance.MGiftDBService.Update(tem);
		}
		ShowCameraFlag(false);
	}

	/// <summary>
	/// Returns the description and displayRef of the first reward whose valueName equals the key;
	/// with no match both stay null.
	/// </summary>
	private string[] GetRewards(string rankLv)
	{
		string[] temStr = new string[2];
		for(int i = 0;i<Tags._rewards.Count;i++)
		{
			HttpReward reward = Tags._rewards[i];
			if(reward.valueName.Equals(rankLv))
			{
				temStr[0] = reward.description;
				temStr[1] = reward.displayRef;
				break;
			}
		}
		return temStr;
	}

	protected override void OnUpdate (float at)
	{
		base.OnUpdate (at);
		if(_needTime)
		{
			// Remaining time is end minus the local clock, shown unpadded. Example: 1 day, 2 h, 3
			// min, 4 s shows "1天 2:3:4".
			if(_tempTime.CompareTo(_endTime)<0)
			{
				System.TimeSpan s = new TimeSpan(_tempTime.Ticks);
				System.TimeSpan x = new TimeSpan(_endTime.Ticks);
				TimeSpan d = x.Subtract(s).Duration();
				this["timeStr"].Set(d.Days+"天 "+d.Hours+":"+d.Minutes+":"+d.Seconds);
				
				// Advances by frame time rather than reading server time again, so drift builds up
				// while the panel stays open.
				_tempTime = _tempTime.AddSeconds(at);
			}
			else{
				this["timeStr"].Set("00:00:00");
			}
		}

	}
}

/*
 * Shows a 28-day sign-in calendar in which each day's reward comes from a DySignTask record, drawn
 * as an icon, an optional quality frame and a base tinted by whether its signTime is "empty".
 * ShowSelf opens the panel and runs InitUI, which caches the sprites of all 28 cells and then
 * calls UpdateDaySign. UpdateDaySign paints every cell, asks the store which day is current and
 * whether it is already signed, and sets _day and _isSign. ClickItem previews any day through
 * ChooseDay, while ClickSignTask grants the current day's reward through GetReward, stamps the
 * record and repaints. Two helper methods turn a reward type and id into a sprite name and a
 * label.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SignTaskUIManager : BaseUI {

	
	/// <summary>
	/// Pulsing color tween on the current day's base while it is unclaimed; UpdateDaySign destroys
	/// it before painting, so at most one cell pulses at a time.
	/// </summary>
	private TweenColor tc;

	/// <summary>
	/// The current sign day.
	/// </summary>
	private int _day = -1;
	
	/// <summary>
	/// The sign.
	/// </summary>
	private bool _isSign = false;

	/// <summary>
	/// Parallel lists filled by InitUI, with index i holding the cell named sign(i+1).
	/// UpdateDaySign indexes them by record position, so the record list must be in day order and
	/// hold at most 28 entries.
	/// </summary>
	List<UISprite> _icons = new List<UISprite>();
	List<UISprite> _bases = new List<UISprite>();
	List<UISprite> _qualities = new List<UISprite>();

	public SignTaskUIManager()
	{
	}
	
	
	/// <summary>
	/// The component is fetched only after OpenUI has created the panel, and InitUI runs before the
	/// object joins MainGameUIManager.popupPanels; OnRelease removes that entry again.
	/// </summary>
	public static GameObject ShowSelf() {
		Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_SignTask, false);
		SignTaskUIManager mSignTaskUIManager = Singleton<UIManager>.ShareInstance.GetGameObjectByUIType<SignTaskUIManager>(UIDefine.UI_Type_Enum.E_SignTask);
		mSignTaskUIManager.gameObject.name = "SignTaskUIManager";
		mSignTaskUIManager.UIState = UIDefine.UI_State_Enum.E_Ready;
		mSignTaskUIManager.InitUI();
		MainGameUIManager.popupPanels.Add(mSignTaskUIManager.gameObject);
		return mSignTaskUIManager.gameObject;
	}
	
	private void InitUI() {


		// The grid must hold children sign1 to sign28, each with icon, base and quality children;
		// a missing one makes Find return null and the GetComponent call on it fail.
		GameObject gridObj = this["grid"].target.gameObject;

		for (int i = 1; i <= 28; i++) 
		{
			Transform _icon = gridObj.transform.Find("sign"+i +"/icon");
			_icons.Add(_icon.GetComponent<UISprite>());
			
			Transform _base = gridObj.transform.Find("sign"+i +"/base");
			_bases.Add(_base.GetComponent<UISprite>());

			Transform _quality = gridObj.transform.Find("sign"+i +"/quality");
			_qualities.Add(_quality.GetComponent<UISprite>());

		}

		// Both button sprites must be cached before UpdateDaySign runs, because it recolors them.
		_uiSprite1 = transform.Find("btnget/base1").GetComponent<UISprite>();
		_uiSprite2 = transform.Find("btnget/base2").GetComponent<UISprite>();


		UpdateDaySign();

	}

	protected override void OnRelease ()
	{
		base.OnRelease ();
		MainGameUIManager.popupPanels.Remove(this.gameObject);	
	}

	/// <summary>
	/// Gets the name of the sprite by sign type.
	/// </summary>
	/// <returns>The sprite name by sign type.</returns>
	/// <param name="signType">Sign type.</param>
	/// <param name="signId">Sign identifier.</param>
	private string GetSpriteNameBySignType(int signType, int signId) {
		/// <summary>
		/// (1,1) ---> 金币
		/// (2,1) ---> 钻石
		/// (3,n) ---> 材料
		/// (4,n) ---> 装备
		/// (5,1) ---> 神器
		/// (6,n) ---> 英雄
		/// (7,1) ---> 技能点
		/// </summary>
		///
		
		if (signType == 1) {
			return "achievement_2";
		}

		if (signType == 2) {
			return "Store_9";
		}

		if (signType == 3) {
			return "material" + signId;
		}

		if (signType == 4) {
			// Equipment icons wrap every 25 ids, so id 27 gives (26 % 25) + 1 = 2 and the name
			// "equipment_2". The quality frame takes (27 - 1) / 25 + 1 = 2 from the same id.
			return "equipment_" + ((signId-1) % 25 + 1);
		}

		if (signType == 5) {
			return "achievement_13";
		}

		if (signType == 6) {
			// Hero icons use the id's last digit, so id 13 gives "hero_3", while its frame is
			// "quality" + ((13 - 1) / 10 + 1), which is "quality2".
			return "hero_" + (signId%10);
		}

		if (signType == 7) {
			return "skill_0_1";
		}

		if(signType == 8)
		{
			return "canned" + signId;
		}

		// Any type outside 1 to 8 falls back to the same icon as type 7.
		return "skill_0_1";
	}
	
	
	/// <summary>
	/// Gets the label value by sign type.
	/// </summary>
	/// <returns>The label value by sign type.</returns>
	/// <param name="signType">Sign type.</param>
	/// <param name="signId">Sign identifier.</param>
	/// <param name="signCount">Sign count.</param>
	private string GetLabelValueBySignType(int signType, int signId, int signCount) {
		/// <summary>
		/// (1,1) ---> 金币
		/// (2,1) ---> 钻石
		/// (3,n) ---> 材料
		/// (4,n) ---> 装备
		/// (5,1) ---> 神器
		/// (6,n) ---> 英雄
		/// (7,1) ---> 技能点
		/// </summary>
		
		if (signType == 1) {
			return "金币 x " + signCount;
		}
		
		if (signType == 2) {
			return "钻石 x " + signCount;
		}
		
		if (signType == 3) {
			// For types 3, 4 and 6 and for the fallback, signId must exist in the matching static
			// table, because the fetched record's name is read directly.
			StMaterial mStMaterial = MonoSingleton<DBManager>.ShareInstance.MStMaterialDB.GetObjectByID(signId);
			return "材料:" + mStMaterial.name + " x " + signCount;
		}
		
		if (signType == 4) {
			StEquipment mStEquipment = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(signId);
			return "装备:" + mStEquipment.name + " x " + signCount;
		}
		
		if (signType == 5) {
			return "神器点 x " + signCount + "个";
		}
		
		if (signType == 6) {
			StFarmer mStFarmer = MonoSingleton<DBManager>.ShareInstance.MStFarmerDB.GetObjectByID(signId);
			return "英雄:" + mStFarmer.name + " x " + signCount;
		}
		
		if (signType == 7) {
			return "技能点 x " + signCount;
		}

		// Every type not matched above is read as a can id, not only type 8.
		StCan can = DBManager.ShareInstance.MStCanDB.GetObjectByID(signId);
		return "罐头:" + can.name + " x " + signCount;
	}

	/// <summary>
	/// The clicked cell's name must be "sign" followed by the day number: "sign12" gives
	/// Substring(4) = "12" and so day 12. This only previews the day; claiming goes through
	/// ClickSignTask.
	/// </summary>
	public void ClickItem(GameObject obj) {
		string itemName = obj.name;
		int day = int.Parse(itemName.Substring(4, itemName.Length-4));
		ChooseDay(day);
	}

	private UISprite _uiSprite1;
	private UISprite _uiSprite2;

	/// <summary>
	/// Chooses the day.
	/// </summary>
	/// <param name="day">Day.</param>
	private void ChooseDay(int day) {
		/// <summary>
		/// (1,1) ---> 金币
		/// (2,1) ---> 钻石
		/// (3,n) ---> 材料
		/// (4,n) ---> 装备
		/// (5,1) ---> 神器
		/// (6,n) ---> 英雄
		/// (7,1) ---> 技能点
		/// </summary>

		DySignTask mDySignTask = DBManager.ShareInstance.MDySignTaskDB.GetObjectByID(day);
		
		// A day with no record leaves the detail area as it was.
		if (mDySignTask != null) {
			int signType = mDySignTask.signType;
			int signId = mDySignTask.signId;
			int signCount = mDySignTask.signCount;

			string spriteName = GetSpriteNameBySignType(signType, signId);
			this["sprite"].Set(spriteName);

			// Free aspect lets MakePixelPerfect size the sprite to its native pixels. Switching to
			// BasedOnWidth before setting width 150 then scales the height by the native ratio.
			this["sprite"].target.GetComponent<UISprite>().keepAspectRatio = UIWidget.AspectRatioSource.Free;
			this["sprite"].target.GetComponent<UISprite>().MakePixelPerfect();
			this["sprite"].target.GetComponent<UISprite>().keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			this["sprite"].target.GetComponent<UISprite>().width = 150;
			
			
			string labelValue = GetLabelValueBySignType(signType, signId, signCount);
			this["label"].Set(labelValue);

			if (mDySignTask.signType == 4) {
				this["quality"].target.gameObject.SetActive(true);
				this["quality"].Set("equipmentquality_" + ((mDySignTask.signId-1)/25 + 1));
				// The frame copies the sprite's size so that it overlays the icon exactly.
				this["quality"].target.GetComponent<UISprite>().width = this["sprite"].target.GetComponent<UISprite>().width;
				this["quality"].target.GetComponent<UISprite>().height = this["sprite"].target.GetComponent<UISprite>().height;
			}
			else if(mDySignTask.signType == 6)
			{
				this["quality"].target.gameObject.SetActive(true);
				this["quality"].Set("quality"+((signId -1)/10+1));
				this["quality"].target.GetComponent<UISprite>().width = this["sprite"].target.GetComponent<UISprite>().width;
				this["quality"].target.GetComponent<UISprite>().height = this["sprite"].target.GetComponent<UISprite>().height;

			}else {
				// Every other reward type hides the frame.
				this["quality"].target.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Clicks the sign task.
	/// </summary>
	public void ClickSignTask() {
		// _isSign blocks a second claim, and _day == -1 means no current day was resolved. Both
		// come from UpdateDaySign, and _isSign is also set here after a successful claim.
		if (!_isSign && _day != -1) {
			if (_day == 1) {
				// This runs before the record is fetched, so the record read below reflects
				// whatever UpdateAllEmpty wrote, and the signTime stamped on it is not
				// overwritten.
				MonoSingleton<DBManager>.ShareInstance.MDySignTaskDB.UpdateAllEmpty();
			}
			
			DySignTask mDySignTask = DBManager.ShareInstance.MDySignTaskDB.GetObjectByID(_day);
			
			if (mDySignTask != null) {
				
				int signType = mDySignTask.signType;
				int signId = mDySignTask.signId;
				int signCount = mDySignTask.signCount;
				
				GetReward(signType, signId, signCount);
				
				// Any signTime other than "empty" makes UpdateDaySign draw the cell as claimed;
				// the stored text is DateTime.Now in the current culture's format.
				mDySignTask.signTime = DateTime.Now.ToString();
				
				DBManager.ShareInstance.MDySignTaskDB.Update(mDySignTask);
				
				DebugEx.Log("签到成功!");

				InfoPopupPanelCtrl.CreateSelf("提示", "签到成功!");
				// Set before the repaint, which recomputes the same flag from the store.
				_isSign = true;
				UpdateDaySign();
			}
		}
		else {
			DebugEx.Log("已经领取!");
		}
	}

	private void UpdateDaySign() {
		// Removes the previous pulse so that repeated calls never stack tweens on the bases.
		if (tc != null) {
			Destroy(tc);
			tc = null;
		}
		List<DySignTask> mDySignTasks = DBManager.ShareInstance.MDySignTaskDB.GetObjectsAll();
		
		for (int i=0; i<mDySignTasks.Count; i++) {
			int signType = mDySignTasks[i].signType;
			int signId = mDySignTasks[i].signId;
			int signCount = mDySignTasks[i].signCount;
			string signTime = mDySignTasks[i].signTime;

			string name = GetSpriteNameBySignType(signType, signId);

			_icons[i].spriteName = name;
			// Same sizing steps as ChooseDay, but 100 wide for the grid cells.
			_icons[i].keepAspectRatio = UIWidget.AspectRatioSource.Free;
			_icons[i].MakePixelPerfect();
			_icons[i].keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;

			_icons[i].width = 100;

			if (mDySignTasks[i].signType == 4) {
				_qualities[i].spriteName = "equipmentquality_" + ((signId-1)/25 + 1);
				_qualities[i].width = _icons[i].width;
				_qualities[i].height = _icons[i].height;
			}
			else if(mDySignTasks[i].signType == 6)
			{
				_qualities[i].spriteName = "quality"+((signId -1)/10+1);
				_qualities[i].width = _icons[i].width;
				_qualities[i].height = _icons[i].height;
			}
			else {
				_qualities[i].gameObject.SetActive(false);
			}
			
			// The literal "empty" marks an unclaimed day, drawn in the darker tone; any other
			// value is drawn lighter.
			if (signTime.Equals("empty")) {
				_bases[i].color = new Color(0.26f, 0.26f, 0.329f);
			}
			else {
				_bases[i].color = new Color(0.5f, 0.5f, 0.63f);
			}
		}

		int day = -1;
		// HaveSignTaskToday reports whether today is already claimed and outputs the current day.
		// ChooseDay previews that day, and _day keeps it for ClickSignTask.
		bool signedToday = DBManager.ShareInstance.MDySignTaskDB.HaveSignTaskToday(out day);
		ChooseDay(day);
		
		_day = day;
		
		if (signedToday) {
			//如果今天已经签到过了
			_uiSprite1.color = new Color(0.38f, 0.38f, 0.38f);
			_uiSprite2.color = new Color(0.26f, 0.26f, 0.26f);
			_isSign = true;
		}
		else {
			//今天还没有签到
			//添加颜色动效
			GameObject o = _bases[day-1].gameObject;
			// Days are 1-based while the lists are 0-based, so day 5 pulses _bases[4]. PingPong
			// cycles between the claimed and unclaimed base colors until the next UpdateDaySign
			// destroys the tween.
			tc = o.AddComponent<TweenColor>();  
			tc.from = new Color(0.5f, 0.5f, 0.63f);  
			tc.to = new Color(0.26f, 0.26f, 0.329f);
			tc.style = UITweener.Style.PingPong;  
			tc.PlayForward();
			
			
			// Bright button colors show that a claim is available, while the grey pair above shows
			// it is not.
			_uiSprite1.color = new Color(0.98f, 0.6f, 0.074f);
			_uiSprite2.color = new Color(0.98f, 0.5f, 0.043f);
			_isSign = false;
		}
	}

	private void GetReward(int signType, int signId, int signCount) {
		// Applies one reward to saved data. Coin and diamond pass the new total, current plus
		// signCount, with -1 in the other currency's slot.
		if (signType == 1) {
			//获取金币
			GameManager.MGameData.UpdateCoinOrDiamond(GameManager.MGameData.MPlayerInfo.coin + signCount, -1);
		}
		else if (signType == 2) {
			//钻石奖励
			GameManager.MGameData.UpdateCoinOrDiamond(-1, GameManager.MGameData.MPlayerInfo.diamond + signCount);
		}
		else if (signType == 3) {
			//材料
			DyMaterial mDyMaterial = DBManager.ShareInstance.MDyMaterialDB.GetDyMaterialByStID(signId);
			
			// Material, equipment, hero and can rewards follow one pattern: insert a new row
			// holding signCount when the player has none, otherwise add signCount to the stored
			// amount and update.
			if (mDyMaterial == null) {
				mDyMaterial = new DyMaterial();
				mDyMaterial.st_id = signId;
				mDyMaterial.num = signCount;
				DBManager.ShareInstance.MDyMaterialDB.Insert(mDyMaterial);
			}
			else {
				mDyMaterial.num += signCount;
				DBManager.ShareInstance.MDyMaterialDB.Update(mDyMaterial);
			}
		}
		else if (signType == 4) {
			//装备
			DyEquipment mDyEquipment = DBManager.ShareInstance.MDyEquipmentDB.GetDyEquipmentByStID(signId);
			
			if (mDyEquipment == null) {
				mDyEquipment = new DyEquipment();
				mDyEquipment.st_id = signId;
				mDyEquipment.level = 1;
				mDyEquipment.count = signCount;
				mDyEquipment.isequiped = false;
				DBManager.ShareInstance.MDyEquipmentDB.Insert(mDyEquipment);
			}
			else {
				// A stored level of 0 is raised to 1 when the reward adds to an existing row.
				if (mDyEquipment.level == 0) {
					mDyEquipment.level = 1;
				}
				
				mDyEquipment.count += signCount;
				DBManager.ShareInstance.MDyEquipmentDB.Update(mDyEquipment);
			}
		}
		else if (signType == 5) {
			//神器
			GameManager.MGameData.MPlayerInfo.artifact +=  signCount;
			// Artifact and skill points are added to the in-memory MPlayerInfo, and then that
			// whole object is saved.
			MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
		}
		else if (signType == 6) {
			//英雄
			DyFarmer mDyFarmer = DBManager.ShareInstance.MDyFarmerDB.GetDyFarmerByStID(signId);
			
			if (mDyFarmer == null) {
				mDyFarmer = new DyFarmer();
				mDyFarmer.st_id = signId;
				mDyFarmer.level = 1;
				mDyFarmer.count = signCount;
				DBManager.ShareInstance.MDyFarmerDB.Insert(mDyFarmer);
			}
			else {
				if (mDyFarmer.level == 0) {
					mDyFarmer.level = 1;
				}
				
				mDyFarmer.count += signCount;
				DBManager.ShareInstance.MDyFarmerDB.Update(mDyFarmer);
			}
			
			// After either path, the hero's resulting level is pushed into the game-data cache and
			// GameInput's hero data is refreshed, even when only the count changed.
			GameManager.MGameData.UpdateFarmerLevelCache(signId, mDyFarmer.level);
			
			MonoSingleton<GameInput>.ShareInstance.UpdateHeroData();
		}
		else if (signType == 7) {
			//技能点
			GameManager.MGameData.MPlayerInfo.skillpoint += signCount;
			MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
		}
		else if(signType == 8)
		{
			//罐头
			DyCan dyCan = DBManager.ShareInstance.MDyCanDB.GetDyCanByStID(signId);
			if(dyCan == null)
			{
				dyCan = new DyCan();
				dyCan.level = 1;
				dyCan.num = signCount;
				dyCan.st_id = signId;
				DBManager.ShareInstance.MDyCanDB.Insert(dyCan);
			}
			else
			{
				dyCan.num += signCount;
				DBManager.ShareInstance.MDyCanDB.Update(dyCan);
			}
		}
	}


	
	public void ClickClose() {
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_SignTask);
	}

}

/*
 * Drives one hero card in the main hero list and the hero detail popup. ShowHero builds a card
 * from a prefab, InitUI fills its fixed parts, then UpdateDpsSelf refreshes level, skill icons,
 * cached price and dps strings and the upgrade button, in that order because UpdateInfo reads the
 * dps string that UpdateDPSAndPrice caches. UpdateCoinSelf redraws only the button when coin
 * changes and reuses those cached strings. ClickLevelUp recruits a level 0 hero or raises its
 * level by the step chosen in BoardData, using the level GetFarmerCanLevelUpNew reports for the
 * player's coin, then plays effects and deducts the coin. HeroInfo opens a detail popup and keeps
 * it in MainGameUIManager.popupPanels until it is released.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroCtrl : BaseUI {

	/// <summary>
	/// Button state, set only by UpdateInfo: level 0 heroes get E_NoHaveMoney or E_NoHaveNoMoney
	/// depending on whether coin covers the first level, and owned heroes get E_Have.
	/// </summary>
	public HeroUI_Type_Enum _type;
	public StFarmer stFarmer;
	/// <summary>
	/// Hand indicator object, looked up in InitUI and hidden there, so ShowHand must not run before
	/// InitUI.
	/// </summary>
	private GameObject _hand;

	/// <summary>
	/// Upgrade cost and dps gain for the selected step, first filled by UpdateDPSAndPrice and
	/// overwritten by UpdateInfo when more than one level is affordable.
	/// </summary>
	private BigInteger price;
	private BigInteger dps;

	/// <summary>
	/// Display forms of price and dps; UpdateInfo reuses dpsHeString for the single-level caption,
	/// so it reflects the last UpdateDpsSelf call.
	/// </summary>
	private string priceHeString;
	private string dpsHeString; 

	/// <summary>
	/// Skill rows for this hero, loaded from the skill DB on first use in InitSelf; an empty result
	/// is reloaded on every call.
	/// </summary>
	private List<StFarmerSkill> sfss = new List<StFarmerSkill> ();

	/// <summary>
	/// Instantiates the card prefab under parent and runs InitUI before UpdateDpsSelf, because
	/// UpdateDpsSelf writes into the widgets InitUI has already set up.
	/// </summary>
	public static GameObject ShowHero(GameObject parent, StFarmer _stFarmer){
		GameObject info = NGUITools.AddChild(parent, Resources.Load<GameObject> ("UI/MainGame/HeroCtrl"));
		HeroCtrl hc = info.GetComponent<HeroCtrl> ();
		hc.gameObject.name = "Hero";
		hc.stFarmer = _stFarmer;
		hc.UIState = UIDefine.UI_State_Enum.E_Ready;
		hc.InitUI ();
		hc.UpdateDpsSelf ();
		return hc.gameObject;
	}

	public void InitUI(){
		_hand = this ["hand"].target.gameObject;
		_hand.SetActive (false);

		int level = GameManager.MGameData.GetFarmerCacheLevel (stFarmer.id);

		// Card art cycles through ten images by id, for example id 13 gives (12 % 10) + 1 = 3, so
		// "hero_3".
		this ["card"].Set ("hero_" + ((stFarmer.id - 1) % 10 + 1));
		this ["quality"].Set ("quality" + stFarmer.quality);
		this ["title"].Set (stFarmer.name);
		// Any type other than the one matched string shows the "ap" icon.
		this ["type"].Set (stFarmer.type.Equals ("物理") ? "ad" : "ap");
		this ["lv"].Set (level);
		// Each child of skillgrid gets the icon skill_{id}_{n}, where n counts from 1 in child
		// order.
		for(int i = 0; i < this["skillgrid"].target.transform.childCount; i++) {
			this ["skillgrid"].target.transform.GetChild (i).GetComponent<UISprite> ().spriteName = string.Format ("skill_{0}_{1}",stFarmer.id,(i+1));
		}
	}

	public void ShowHand(bool flag){
		_hand.SetActive (flag);
	}

	protected override void OnRelease(){
		base.OnRelease ();
	}

	/// <summary>
	/// Cached price and dps for the selected step count. When heroChangeLv equals MaxCountUI they
	/// cover one level, which is what UpdateInfo shows when no step is affordable.
	/// </summary>
	void UpdateDPSAndPrice(){
		// Example: with heroChangeLv 10 and nowLevel 5, the cost and gain cover levels 5 to 15.
		int num = MonoSingleton<BoardData>.ShareInstance.heroChangeLv; 
		int nowLevel = GameManager.MGameData.GetFarmerCacheLevel (stFarmer.id);
		if (MonoSingleton<BoardData>.ShareInstance.heroChangeLv == MonoSingleton<BoardData>.ShareInstance.MaxCountUI) {
			num = 1;
		}
		price = GameManager.MGameData.GetFarmerAllCoinByLevel (stFarmer.id, nowLevel, nowLevel + num, stFarmer.quality);
		dps = GameManager.MGameData.GetFarmerAddDPSByLevel (stFarmer.id, nowLevel, nowLevel + num, stFarmer.quality);

		priceHeString = new BigNumber (price.ToString ()).ToHeString ();
		dpsHeString = new BigNumber (dps.ToString ()).ToHeString ();
	}

	/// <summary>
	/// The order matters: InitSelf refreshes level and skills, UpdateDPSAndPrice caches the
	/// strings, and UpdateInfo then uses them to build the button.
	/// </summary>
	public void UpdateDpsSelf(){
		InitSelf ();
		UpdateDPSAndPrice ();
		UpdateInfo ();
	}

	public void UpdateCoinSelf(){
		// 金币变化界面
		UpdateInfo ();
	}


	void UpdateInfo(){
		// Level 0 takes the locked branch, and any higher level takes the owned branch.
		int nowLevel = GameManager.MGameData.GetFarmerCacheLevel (stFarmer.id);
		// 判断等级为0的时候（未解锁）
		if (nowLevel == 0) {
			// 设置 图片变灰色
			this ["card"].target.GetComponent<UISprite> ().color = Color.gray;
			// 换汇 背景按钮颜色为橙色
			this ["upgradebg1"].Set (ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg1));
			this ["upgradebg2"].Set (ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg2));
			this ["upgradebg3"].Set (ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg3));
			// The unlock price is the single-level cost from level 0, which also decides the
			// E_NoHave state.
			BigInteger tempPrice = GameManager.MGameData.GetFarmerCoinByLevel (stFarmer.id, nowLevel, stFarmer.quality);
			if (GameManager.MGameData.MPlayerInfo.coin >= tempPrice) {
				_type = HeroUI_Type_Enum.E_NoHaveMoney;
			} else {
				_type = HeroUI_Type_Enum.E_NoHaveNoMoney;
			}

			priceHeString = new BigNumber(tempPrice.ToString()).ToHeString();
			this ["price"].Set (priceHeString);
			this ["upgradeinfo"].Set("解锁");

		}else{
			BigInteger tempPrice;
			BigInteger tempDPS;
			// 获得选择的升级数目
			int num = MonoSingleton<BoardData>.ShareInstance.skillChangeLv; 
			int tempLevel = 0;
			_type = HeroUI_Type_Enum.E_Have;
			this ["card"].target.GetComponent<UISprite> ().color = Color.white;
			// 换汇 背景按钮颜色为蓝色
			this ["upgradebg1"].Set (ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg1));
			this ["upgradebg2"].Set (ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg2));
			this ["upgradebg3"].Set (ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg3));

			if (MonoSingleton<BoardData>.ShareInstance.heroChangeLv == MonoSingleton<BoardData>.ShareInstance.MaxCountUI) {

				// With the max option the step is capped at 100 levels. A returned level no higher
				// than nowLevel means not even one level is affordable, so the one-level caption
				// is shown.
				tempLevel = GameManager.MGameData.GetFarmerCanLevelUpNew (stFarmer.id,
					nowLevel, 100, GameManager.MGameData.MPlayerInfo.coin,
					out tempPrice, out tempDPS, stFarmer.quality);
				if (tempLevel <= nowLevel) {
					this["upgradeinfo"].Set("等级提升X1\n+" + dpsHeString + "dps");
					this ["price"].Set (new BigNumber(tempDPS.ToString()).ToHeString());
				} else {
					// Example: nowLevel 5 and tempLevel 12 give the caption "X7" and the dps
					// gained from level 5 to 12, while price is replaced by the cost
					// GetFarmerCanLevelUpNew returned.
					BigInteger dps1 = GameManager.MGameData.GetFarmerAddDPSByLevel (stFarmer.id, nowLevel, tempLevel, stFarmer.quality);
					price = tempPrice;
					priceHeString = new BigNumber(price.ToString()).ToHeString();
					this ["price"].Set (priceHeString);
					this ["upgradeinfo"].Set("等级提升X" + (tempLevel-nowLevel) + "\n+" + new BigNumber(dps1.ToString()).ToHeString() + "dps");
				}

			} else {
				// Same flow as the max branch, but the cap is the chosen step count num instead of
				// 100.
				tempLevel = GameManager.MGameData.GetFarmerCanLevelUpNew (stFarmer.id,
					nowLevel, num, GameManager.MGameData.MPlayerInfo.coin, out tempPrice, out tempDPS, stFarmer.quality);
				if (tempLevel <= nowLevel) {
					this["upgradeinfo"].Set("等级提升X1\n+" + dpsHeString + "dps");
					this ["price"].Set (new BigNumber(tempDPS.ToString()).ToHeString());
				} else {
					BigInteger dps1 = GameManager.MGameData.GetFarmerAddDPSByLevel (stFarmer.id, nowLevel, tempLevel, stFarmer.quality);
					price = tempPrice;
					priceHeString = new BigNumber(price.ToString()).ToHeString();
					this ["price"].Set (priceHeString);
					this ["upgradeinfo"].Set("等级提升X" + (tempLevel-nowLevel) + "\n+" + new BigNumber(dps1.ToString()).ToHeString() + "dps");
				}
			}
			//有等级的情况
		}
	}

	// 单个英雄详细信息
	public void ShowHeroDetailInfo(){
		// Passes the cached level and the hero's dynamic DB record to the popup, so the popup
		// shows data as of this click.
		int dyFarmerLevel = GameManager.MGameData.GetFarmerCacheLevel (stFarmer.id);
		HeroInfo.ShowHeroInfo (stFarmer, dyFarmerLevel, MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.GetObjectByID (stFarmer.id));
	}

	// 动态加载次Label
	void InitSelf(){
		int level = GameManager.MGameData.GetFarmerCacheLevel (stFarmer.id);
		this ["lv"].Set (level);

		// The skill list is fetched once and then reused for every refresh.
		if (sfss.Count == 0) {
			sfss = MonoSingleton<DBManager>.ShareInstance.MStFarmerSkillDB.GetSkillsByFarmerID (stFarmer.id);
		}
		// num records the first skill whose unlock level is above the current level. Example:
		// unlock levels 1, 10 and 25 at level 12 show skills 0 and 1 in white, show skill 2 in
		// gray as the next unlock, and hide any later skills.
		int num = -1;
		// Skill i drives skillgrid child i, so the grid needs a child for every skill row.
		for (int i = 0; i < sfss.Count; i++) {
			if (sfss [i].unlocklevel <= level) {
				this ["skillgrid"].target.transform.GetChild (i).gameObject.SetActive(true);
				this ["skillgrid"].target.transform.GetChild (i).gameObject.GetComponent<UISprite> ().color = Color.white;
			} else {
				if (num == -1) {
					num = i;
				}
				this ["skillgrid"].target.transform.GetChild (i).gameObject.SetActive(false);
			}
		}
		if (num != -1) {
			this ["skillgrid"].target.transform.GetChild (num).gameObject.SetActive (true);
			this ["skillgrid"].target.transform.GetChild (num).gameObject.GetComponent<UISprite> ().color = Color.gray;
		}
		// The attack value gets a ".0" suffix to make it a decimal string before BigNumber formats
		// it.
		this ["dps"].Set("秒伤: " + new BigNumber((GameManager.MGameData.GetFarmerAttack (stFarmer.id).ToString() + ".0")
			).ToHeString());
	}

	// 升级按钮点击事件
	public void ClickLevelUp(){
		// Clicks within 0.5 s of the last accepted click are dropped. The timestamp lives on
		// HeroUIManager, so the cooldown is shared by every hero card.
		if (Time.time - HeroUIManager.ShareInstance.cdTime <= 0.5f) {
			return;
		}
		HeroUIManager.ShareInstance.cdTime = Time.time;
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick ();
		// level = 当前等级
		int level = GameManager.MGameData.GetFarmerCacheLevel (stFarmer.id);
		// 判断 level 小于1(未解锁)
		if (level == 0) {
			BigInteger tempPrice;
			BigInteger tempDPS;
			// Recruiting is capped at one level, so maxLevel is 1 when affordable and no higher
			// than 0 when not.
			int maxLevel = GameManager.MGameData.GetFarmerCanLevelUpNew (stFarmer.id,
				level, 1, GameManager.MGameData.MPlayerInfo.coin,
				out tempPrice, out tempDPS, stFarmer.quality);
			if (maxLevel <= level) {
				DebugEx.Log ("金币不足");
				NGUITools.AddChild (gameObject, Resources.Load<GameObject>("Effects/UI/Effect_CoinIsNotEnough"));
			} else {
				// updateHeroId marks this hero as changed. Music is stopped for the recruit sound
				// and restored after 6 s by WaitAddMusic, and BGM restarts in the anime callback
				// if music is enabled.
				HeroUIManager.updateHeroId = stFarmer.id;
				MonoSingleton<MusicProxyManager>.ShareInstance.CloseAll ();
				MonoSingleton<MusicProxyManager>.ShareInstance.PlayRecruitmentHero ();
				MonoSingleton<MusicProxyManager>.ShareInstance.WaitAddMusic (1.0f * 6);
				// The cost is saved before UpdateFarmerLevel changes the level and is deducted
				// only after the level and effects are applied.
				BigInteger addCoin = tempPrice;
				GameManager.MGameData.UpdateFarmerLevel (stFarmer.id, maxLevel);
				NGUITools.AddChild (gameObject, Resources.Load<GameObject>("Effects/UI/Effect_Upgrade"));
				// The birth effect is attached in the animation callback, and only if a 3D hero
				// object exists for this id by then.
				GuManager.ShareInstance.ShowAnime (stFarmer.id, () => {
					if (MonoSingleton<GameLogin3D>.ShareInstance.FindHero (stFarmer.id) != null) {
						NGUITools.AddChild (MonoSingleton<GameLogin3D>.ShareInstance.FindHero (stFarmer.id).gameObject, 
							Resources.Load<GameObject> ("Effects/Hero/Effect_Hero_Birth"));
					}
					if(GameManager.MGameData.MPlayerInfo.music){
						MonoSingleton<MusicProxyManager>.ShareInstance.PlayBGM();
					}
				});
				MonoSingleton<GameListener>.ShareInstance.SubCoin (addCoin);
				DataRecorder.Begin ("招募英雄" + stFarmer.id);
			}

		} else {
			// 通过选择的升级选择获得升级后的等级
			BigInteger tempPrice;
			BigInteger tempDPS;
			// 获得选择的升级数目
			int num = MonoSingleton<BoardData>.ShareInstance.skillChangeLv; 

			if (MonoSingleton<BoardData>.ShareInstance.heroChangeLv == MonoSingleton<BoardData>.ShareInstance.MaxCountUI) {
				// The max option lets one click buy up to 100 levels if coin allows, and the price
				// returned covers all of them.
				int maxLevel = GameManager.MGameData.GetFarmerCanLevelUpNew (stFarmer.id, level, 100, GameManager.MGameData.MPlayerInfo.coin,
					out tempPrice, out tempDPS, stFarmer.quality);
				
				if (maxLevel <= level) {
					DebugEx.Log ("金币不足");
					NGUITools.AddChild (gameObject, Resources.Load<GameObject>("Effects/UI/Effect_CoinIsNotEnough"));
				} else {
					// 存储修改过的英雄Id 等级生效后恢复Id值为0 在主页监听等级值变化。
					HeroUIManager.updateHeroId = stFarmer.id;
					MonoSingleton<MusicProxyManager>.ShareInstance.PlayLevelUp ();

					// 获得升级所需金币的数目
					BigInteger addCoin = tempPrice;
					// 算出升级后的等级
					GameManager.MGameData.UpdateFarmerLevel (stFarmer.id, maxLevel);
					// 执行升级动画
					NGUITools.AddChild (gameObject, Resources.Load<GameObject>("Effects/UI/Effect_Upgrade"));
					// The effect starts 150 units above the hero and tweens another 150 units up.
					GameObject effect = NGUITools.AddChild (GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject> ("Effects/UI/Effect_LevelUp"));
					effect.transform.localPosition = Tools.ConvertWorldPosToUIPos(
						MonoSingleton<GameLogin3D>.ShareInstance.FindHero (stFarmer.id).transform.position) + Vector3.up * 150;
					TweenPosition tween = effect.GetComponent<TweenPosition> ();
					tween.from = effect.transform.localPosition;
					tween.to = effect.transform.localPosition + Vector3.up * 150;
					// The daily task update is made once per successful click, whatever the number
					// of levels gained.
					DailyTaskUIManager.UpdateDailyTaskState (10, 1);
					if (MonoSingleton<GameLogin3D>.ShareInstance.FindHero (stFarmer.id) != null) {
						NGUITools.AddChild (MonoSingleton<GameLogin3D>.ShareInstance.FindHero (stFarmer.id).gameObject, 
							Resources.Load<GameObject> ("Effects/Hero/Effect_Hero_Birth"));
					}
					// Coin is deducted after the level is written, using the total cost returned
					// for the levels bought.
					MonoSingleton<GameListener>.ShareInstance.SubCoin (addCoin);
					DataRecorder.Begin ("升级英雄" + stFarmer.id);
				}
			} else {
				int maxLevel = GameManager.MGameData.GetFarmerCanLevelUpNew (stFarmer.id, level,
					               num, GameManager.MGameData.MPlayerInfo.coin,
					               out tempPrice, out tempDPS, stFarmer.quality);
				//判断金币是否满足升级 退出处理
				if (maxLevel <= level) {
					DebugEx.Log ("金币不足");
					NGUITools.AddChild (gameObject, Resources.Load<GameObject>("Effects/UI/Effect_CoinIsNotEnough"));
				} else {
					DebugEx.Log ("最大等级:" + maxLevel);
					// 存储修改过的英雄Id 等级生效后恢复Id值为0 在主页监听等级值变化。
					HeroUIManager.updateHeroId = stFarmer.id;
					MonoSingleton<MusicProxyManager>.ShareInstance.PlayLevelUp ();

					// 获得升级所需金币的数目
					BigInteger addCoin = tempPrice;
					// 算出升级后的等级
					GameManager.MGameData.UpdateFarmerLevel (stFarmer.id, maxLevel);
					// 执行升级动画
					NGUITools.AddChild (gameObject, Resources.Load<GameObject>("Effects/UI/Effect_Upgrade"));
					// heroconfig is a comma-separated list of hero ids. The floating level-up
					// effect is shown only for heroes in it, while the max branch shows it without
					// this check.
					string[] champions = GameManager.MGameData.MPlayerInfo.heroconfig.Split (new char[]{ ',' });
					List<string> heros = new List<string> (champions);
					if (heros.Contains (stFarmer.id.ToString ())) {
						GameObject effect = NGUITools.AddChild (GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject> ("Effects/UI/Effect_LevelUp"));
						effect.transform.localPosition = Tools.ConvertWorldPosToUIPos(
							MonoSingleton<GameLogin3D>.ShareInstance.FindHero(stFarmer.id ).transform.position) + Vector3.up * 150;
						TweenPosition tween = effect.GetComponent<TweenPosition> ();
						tween.from = effect.transform.localPosition;
						tween.to = effect.transform.localPosition + Vector3.up * 150;
					}
					DailyTaskUIManager.UpdateDailyTaskState (10, 1);
					if (MonoSingleton<GameLogin3D>.ShareInstance.FindHero (stFarmer.id) != null) {
						NGUITools.AddChild (MonoSingleton<GameLogin3D>.ShareInstance.FindHero (stFarmer.id).gameObject, 
							Resources.Load<GameObject> ("Effects/Hero/Effect_Hero_Birth"));
					}
					MonoSingleton<GameListener>.ShareInstance.SubCoin (addCoin);
					DataRecorder.Begin ("升级英雄" + stFarmer.id);
				}
			}

		}
	}

	void CoinIsNotEnough(){
	}

	/// <summary>
	/// Shows the reminder badge and returns 1 only for a level 0 hero the player can afford; every
	/// other case hides it and returns 0.
	/// </summary>
	public int UIReminder(){
		int nowLevel = GameManager.MGameData.GetFarmerCacheLevel (stFarmer.id);
		if (nowLevel == 0) {
			// The unlock cost here is the quality-based base coin times the rate for the hero's
			// card slot. Example: quality 2 and id 13 use heroCoins[1] times heroRates[2]. The
			// product is turned into an integer string and parsed in base 10 for the comparison.
			if (GameManager.MGameData.MPlayerInfo.coin >= new BigInteger((new BigNumber(MainGameUIManager.ShareInstance.heroCoins[stFarmer.quality-1].ToString())
				* new BigNumber(GameManager.MGameData.heroRates[(stFarmer.id-1)%10].ToString())).ToIntString(),10)) {
				this ["reminder"].target.gameObject.SetActive (true);
				return 1;
			}
		} 
		this ["reminder"].target.gameObject.SetActive (false);
		return 0;
	}


}

/// <summary>
/// Detail popup for one hero, showing level, dps, repeat count, damage bonus, type and skills, and
/// flagging the 3D scene as covered while it is open.
/// </summary>
public class HeroInfo : BaseUI {
	private StFarmer stFarmer;
	private DyFarmer dyFarmer;
	private int _dyFarmerLevel;

	public static GameObject ShowHeroInfo(StFarmer _stFarmer, int dyFarmerLevel, DyFarmer _dyFarmer){
		GameObject info = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject> ("UI/MainGame/HeroInfoPopup"));
		HeroInfo hc = info.GetComponent<HeroInfo> ();
		hc.gameObject.name = "HeroInfo";
		hc.stFarmer = _stFarmer;
		hc._dyFarmerLevel = dyFarmerLevel;
		hc.dyFarmer = _dyFarmer;
		hc.InitUI ();
		// Registering in popupPanels is paired with the Remove in OnRelease.
		MainGameUIManager.popupPanels.Add (info);
		return hc.gameObject;
	}

	private void InitUI(){
		// Set here and cleared in OnRelease, so it stays true for as long as the popup exists.
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		this ["card"].Set ("hero_" + ((stFarmer.id - 1) % 10 + 1));
		this ["quality"].Set ("quality" + stFarmer.quality);
		this ["name"].Set (stFarmer.name);
		this ["lv"].Set (_dyFarmerLevel);
		// A level 0 hero shows "0" instead of a DB dps lookup.
		this ["dps"].Set (_dyFarmerLevel == 0 ? 0.ToString(): new BigNumber((GameManager.MGameData.GetFarmerDPSByLevelDB (stFarmer.id, 
			_dyFarmerLevel, stFarmer.quality)).ToString()).ToHeString());
		// The label shows count minus one, so a count of 3 displays 2.
		this ["count"].Set (string.Format("{0}次",(dyFarmer.count - 1)));
		// The bonus percent equals quality, except quality 4 gives 5; quality 3 gives 3%.
		int rate = stFarmer.quality == 4 ? 5 : stFarmer.quality;
		this ["damagerate"].Set (string.Format("每重复获得1次增加{0}%出战英雄伤害", rate));
		this ["typelabel"].Set (stFarmer.type);
		// The matched type gets an orange label and every other type gets purple.
		this ["typelabelcolor"].Set (stFarmer.type.Equals ("物理") ? new Color (1.0f, 174.0f / 255.0f, 0) : new Color (191.0f / 255.0f, 28.0f / 255.0f, 253.0f / 255.0f));
		this ["typeicon"].Set (stFarmer.type.Equals ("物理") ? "ad" : "ap");
		this ["info"].Set (stFarmer.desc);

		// 设置英雄技能和名称 非静态UI内容
		List<StFarmerSkill> sfss = MonoSingleton<DBManager>.ShareInstance.MStFarmerSkillDB.GetSkillsByFarmerID((stFarmer.id - 1) % 10 + 1);
		// Each skillroot child reads sfss[i], so the skill list must have at least as many rows as
		// there are children.
		for (int i = 0; i < this ["skillroot"].target.transform.childCount; i++) {
			Transform skill = this ["skillroot"].target.transform.GetChild (i);
			skill.FindChild ("skillicon").GetComponent<UISprite> ().spriteName = string.Format ("skill_{0}_{1}", (stFarmer.id - 1) % 10 + 1, (i + 1));
			skill.FindChild ("skillname").GetComponent<UILabel> ().text = sfss [i].name;
			skill.FindChild ("skillinfo").GetComponent<UILabel> ().text = sfss [i].desc;
			// A skill stays locked while the hero's level is below its unlock level, and the lock
			// overlay then shows the level required.
			if (_dyFarmerLevel < sfss [i].unlocklevel) {
				skill.FindChild ("lockinfo").gameObject.SetActive (true);
				skill.FindChild ("lockinfo").FindChild ("unlocklvl").GetComponent<UILabel> ().text = sfss [i].unlocklevel.ToString ();
			} else {
				skill.FindChild ("lockinfo").gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Undoes what ShowHeroInfo and InitUI set: it clears the scene panel flag and the info-shown
	/// flag and removes the popup from popupPanels.
	/// </summary>
	protected override void OnRelease(){
		base.OnRelease ();
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		HeroConfigureUIManager.infoPanelIsShown = false;
		MainGameUIManager.popupPanels.Remove (gameObject);
	}

}

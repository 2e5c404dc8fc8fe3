/*
 * Builds and refreshes one row of the leader panel for the record picked by skillId. Record 1
 * shows the player's level and click value and can be upgraded with coins, record 8 is the
 * prestige row, and any other id shows an unlock requirement or, once its level is above zero, its
 * duration and cooldown. ShowLeader instantiates the prefab and stores the id and callback, then
 * InitUI loads the static record (sls) and the dynamic record (dls), wires the click handler and
 * lets UpdateDpsSelf paint the button. ClickLevel spends coins, runs onUpdateSkillLevel and
 * reloads dls, and UpdateCoinSelf repeats the same price arithmetic when coins change.
 */
using UnityEngine;
using System;

public class LeaderCtrl : BaseUI {
	/// <summary>
	/// Static record for skillId, loaded in InitUI; when it is null, ClickLevel, UpdateDpsSelf and
	/// UpdateCoinSelf do nothing.
	/// </summary>
	public StLeaderSkill sls;
	/// <summary>
	/// Dynamic record holding the current level; ClickLevel reloads it at the end so later
	/// refreshes read the stored level.
	/// </summary>
	public DyLeaderSkill dls;

	/// <summary>
	/// Id used to look up both sls and dls; it is 0 unless ShowLeader is given one.
	/// </summary>
	private int skillId;

	/// <summary>
	/// Run after each successful level-up in ClickLevel.
	/// </summary>
	private Action onUpdateSkillLevel;

	/// <summary>
	/// The child named hand, found in InitUI and toggled by InitUI and ShowHand.
	/// </summary>
	public GameObject _hand;

	#region	初始化
	/// <summary>
	/// Instantiates the prefab under parent. skillId and the callback must be set before InitUI,
	/// which reads them, and the state becomes ready only after the UI is built.
	/// </summary>
	public static GameObject ShowLeader(GameObject parent, Action _onUpdateSkillLevel, int _skillId = 0) {
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject>(@"UI/MainGame/LeaderCtrl"));
		LeaderCtrl leaderCtrl = go.GetComponent<LeaderCtrl>();
		leaderCtrl.skillId = _skillId;
		leaderCtrl.onUpdateSkillLevel = _onUpdateSkillLevel;
		leaderCtrl.InitUI();
        leaderCtrl.UIState = UIDefine.UI_State_Enum.E_Ready;
		return leaderCtrl.gameObject;
	}

	public void InitUI() {
		_hand = this["hand"].target.gameObject;
		// Both records come from the same id: the static one supplies name, effect text, icon
		// index, max and unlock levels, and the dynamic one the current level.
		sls = DBManager.ShareInstance.MStLeaderSkillDB.GetObjectByID(skillId);
		dls = DBManager.ShareInstance.MDyLeaderSkillDB.GetObjectByID(skillId);
		// The hand shows only for record 1 at levels 2 to 4 and is hidden for every other record
		// or level.
		if(sls.id == 1 && dls.level > 1 && dls.level < 5) {
			_hand.SetActive(true);
		}
		else {
			_hand.SetActive(false);
		}
		// Three layouts: id 1 activates child 1 with level, click value and a detail handler, id 8
		// activates child 3 with the prestige handler, and any other id activates child 1 with the
		// level label hidden.
		if (sls.id == 1) {
			BigInteger[] tempClickValue = new BigInteger[2];
			// A missing dynamic record counts as level 0 for the click value lookup.
			int tempCurLevel = dls == null ? 0 : dls.level;
			UpgradeSkillData tempSkillData = GameManager.MGameData.GetUpgradeSkillDataByLevel(tempCurLevel);
			tempClickValue = GameManager.MGameData.GetClickSkillValue(tempSkillData);
			// Falls back to the static name when username is null or empty.
			this["name"].Set(string.IsNullOrEmpty(GameManager.MGameData.MPlayerInfo.username) ? sls.name : GameManager.MGameData.MPlayerInfo.username);  //主角LevelUp界面名字为主角昵称
			this["1"].target.gameObject.SetActive(true);
            // The handler is added only while the list is empty, so calling InitUI again does not
            // stack duplicate click handlers; each branch uses the same guard.
            if (this["clickevent"].target.GetComponent<UIEventTrigger>().onClick.Count == 0) {
    			this["clickevent"].target.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate {
    				ShowLeaderDetailInfo();
    			}));
            }
			this["leaderexpbar"].Set(0f);
			this["icon"].Set("skill_0_0");
			this["leaderlv"].Set(tempCurLevel);
			// sls.effect is used as a format string, and its placeholder receives the second
			// element of the click value array, written in the game's big-number notation.
			this["leaderdps"].Set(string.Format(sls.effect, new BigNumber(tempClickValue[1].ToString()).ToHeString()));
		}
		else if (sls.id == 8) {
			this["3"].target.gameObject.SetActive(true);
			this["name"].Set(sls.name);
            if (this["clickevent"].target.GetComponent<UIEventTrigger>().onClick.Count == 0) {
    			this["clickevent"].target.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate {
    				ShowPrestigeDetailInfo();
    			}));
            }
			this["icon"].Set("skill_0_7");
			this["leaderdps"].Set(sls.effect);
		}
		else {
			this["name"].Set(sls.name);
			this["1"].target.gameObject.SetActive(true);
            if (this["clickevent"].target.GetComponent<UIEventTrigger>().onClick.Count == 0) {
    			this["clickevent"].target.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate {
    				ShowSkillDetailInfo();
    			}));   
            }
			// Icon suffix is the id minus one, so id 3 gives skill_0_2.
			this["icon"].Set("skill_0_" + (sls.id - 1));
			this["leaderdps"].Set(sls.effect);
			this["lvl"].target.gameObject.SetActive(false);
		}
		// Paints the button, price and colours for whichever branch ran above.
		UpdateDpsSelf();
	}

	/// <summary>
	/// Only usable after InitUI has found the hand child.
	/// </summary>
	public void ShowHand(bool flag) {
		_hand.SetActive(flag);
	}
	#endregion

	#region	基类重写
	protected override void OnAwake() {
		base.OnAwake();
	}

	protected override void OnRelease() {
		base.OnRelease();
	}
	#endregion

	#region 点击事件
	/// <summary>
	/// 显示主角信息界面
	/// </summary> 
	public void ShowLeaderDetailInfo() {
        LeaderInfo.ShowLeaderInfo();
	}

	/// <summary>
	/// 技能描述界面
	/// </summary>
	public void ShowSkillDetailInfo() {
		// Opens the description only while there is no dynamic record or its level is 0; at higher
		// levels the click does nothing.
		if (dls == null || dls.level == 0) {
				OpenSkillInfo();
		}
	}
    private void OpenSkillInfo() {
        LeaderSkillInfo.ShowLeaderSkillInfo(sls, dls);
    }

	/// <summary>
	/// 声望描述界面
	/// </summary>
	public void ShowPrestigeDetailInfo() {
		// Prestige details open only from gate level 80; below that the click is ignored.
		if (GameManager.MGameData.MPlayerInfo.gateLevel >= 80) {
            LeaderPrestigeInfo.ShowLeaderPrestigeInfo();
			// While the guide index is 17 or lower, this saves step 18 and hides the hand held by
			// LeaderUIManager, so it runs only once.
			if (GuideManager.ShareInstance.GuideIndex <= 17) {
				GuideManager.ShareInstance.SaveGuideIndex (18);
				LeaderUIManager.ShareInstance._lastHand.SetActive (false);
			}
		}

	}

	/// <summary>
	///  点击升级
	/// </summary>
	public void ClickLevel() {
        // Raises the level for record 1 and opens prestige for record 8; other ids only reload
        // dls. With no static record nothing runs, not even the reload.
        if (sls == null) {
            return;
        }
		if (sls.id == 1) {
            // The unlock check reads record 1's level straight from the database rather than dls;
            // below sls.unlocklevel the click only logs.
            int tempHeroLevel = DBManager.ShareInstance.MDyLeaderSkillDB.GetObjectByID(1).level;
            if (tempHeroLevel < sls.unlocklevel) {
                DebugEx.Log("需要等级" + sls.unlocklevel);
            }
            else {
                int tempCurLevel = dls == null ? 0 : dls.level;
                // skillChangeLv sets how far one click goes: MaxCountUI means as far as coins
                // allow up to maxlevel, 10 or 100 means up to the next multiple, and any other
                // value means one level.
                int tempCanLevel = BoardData.ShareInstance.skillChangeLv;
                BigInteger cost;
                BigInteger otherCost;
                int reachLevel;
                BigInteger nextCost;
				int tempUnlocklevel = sls.maxlevel;
				// The cap stays sls.maxlevel here, so GetSkillCanLevelUp alone decides how many
				// levels the coins cover.
				if (tempCanLevel == BoardData.ShareInstance.MaxCountUI) {
                    reachLevel = GameManager.MGameData.GetSkillCanLevelUp(tempCurLevel, GameManager.MGameData.MPlayerInfo.coin, out cost, out otherCost, tempUnlocklevel, out nextCost);
                    // A reachLevel not above the current level means not even one level is
                    // affordable, so nothing is saved or spent.
                    if (reachLevel <= tempCurLevel) {
                        DebugEx.Log("金币不足");
                    }
                    else {
                        MusicProxyManager.ShareInstance.PlayLevelUp();
                        // Order matters: the level is saved and the callback run before the coins
                        // are taken, using the cost reported for exactly reachLevel.
                        GameManager.MGameData.UpdateLeaderSkillLevel(sls.id, reachLevel);
                        onUpdateSkillLevel();
                        NGUITools.AddChild(gameObject, Resources.Load<GameObject>(@"Effects/UI/Effect_Upgrade"));
                        // cost is what GetSkillCanLevelUp reported for reaching reachLevel, so the
                        // deduction matches the levels just granted.
                        GameListener.ShareInstance.SubCoin(cost);
                        if (sls.id == 1) {
                            DailyTaskUIManager.UpdateDailyTaskState(1, 1);
                            GameObject go = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>(@"Effects/UI/Effect_LevelUp"));
                            // The level-up effect starts 150 UI units above the player's on-screen
                            // position and its tween carries it another 150 up.
                            go.transform.localPosition = Tools.ConvertWorldPosToUIPos(PlayerCtrl.ShareInstance.transform.position) + Vector3.up * 150;
                            TweenPosition tf = go.GetComponent<TweenPosition>();
                            tf.from = go.transform.localPosition;
                            tf.to = go.transform.localPosition + Vector3.up * 150;
                        }
                        DataRecorder.Begin("主角升级");
                    }
                } else {
                    // The boundary is always strictly above the current level: in step 10, level
                    // 23 gives 23 + (10 - 3) = 30 and level 30 gives 40; in step 100, level 123
                    // gives 200.
                    if (tempCanLevel == 10) {
                        tempUnlocklevel = tempCurLevel + (10 - tempCurLevel % 10);
                    }
                    else if (tempCanLevel == 100) {
                        tempUnlocklevel = tempCurLevel + (100 - tempCurLevel % 100);
                    }
                    else {
                        tempUnlocklevel = tempCurLevel + 1;
                    }
					// Clamps the boundary to the maximum, so a target of 200 with maxlevel 150
					// becomes 150.
					tempUnlocklevel = Mathf.Min(sls.maxlevel, tempUnlocklevel);
					reachLevel = GameManager.MGameData.GetSkillCanLevelUp(tempCurLevel, GameManager.MGameData.MPlayerInfo.coin, out cost, out otherCost, tempUnlocklevel, out nextCost);
                    // Same affordability test and upgrade sequence as the MaxCountUI branch, only
                    // with the smaller cap.
                    if (reachLevel <= tempCurLevel) {
                        DebugEx.Log("金币不足");
                    }
                    else {
                        MusicProxyManager.ShareInstance.PlayLevelUp();
                        GameManager.MGameData.UpdateLeaderSkillLevel(sls.id, reachLevel);
                        onUpdateSkillLevel();
                        NGUITools.AddChild(gameObject, Resources.Load<GameObject>(@"Effects/UI/Effect_Upgrade"));
                        GameListener.ShareInstance.SubCoin(cost);
                        if (sls.id == 1) {
                            DailyTaskUIManager.UpdateDailyTaskState(1, 1);
                            GameObject go = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>(@"Effects/UI/Effect_LevelUp"));
                            go.transform.localPosition = Tools.ConvertWorldPosToUIPos(PlayerCtrl.ShareInstance.transform.position) + Vector3.up * 150;
                            TweenPosition tf = go.GetComponent<TweenPosition>();
                            tf.from = go.transform.localPosition;
                            tf.to = go.transform.localPosition + Vector3.up * 150;
                        }

                        DataRecorder.Begin("主角升级");
                    }
                }
            }
		}
		else if (sls.id == 8) {  //声望
            DebugEx.Log("重生按钮");
            // Passes through the same gate-level 80 check as the detail handler.
            ShowPrestigeDetailInfo();
		}
		// Reloads the dynamic record so later refreshes see the level stored by
		// UpdateLeaderSkillLevel.
		dls = DBManager.ShareInstance.MDyLeaderSkillDB.GetObjectByID(skillId);
	}      
	#endregion

	#region 刷新
	public void UpdateLeaderName() {
        // Sets the label straight from username, without InitUI's fallback to the static name when
        // it is empty.
        this["name"].Set(GameManager.MGameData.MPlayerInfo.username);
	}

	/// <summary>
	/// Repaints the action button for the current record: price and step count for record 1, the
	/// gate-level lock for record 8, and the unlock requirement or cooldown for other ids.
	/// </summary>
	public void UpdateDpsSelf() {
		if (sls != null) {
			if (sls.id == 1) {   //主角
                this["btn"].target.gameObject.SetActive(true);
				int tempCurLevel = dls == null ? 0 : dls.level;
                this["leaderlv"].Set(tempCurLevel);
                this["skilllv"].Set(dls.level);
                // At or above maxlevel the price and coin icon are hidden and the button turns
                // grey.
                if (tempCurLevel >= sls.maxlevel) {
		    		this["upgradeinfo"].Set("最大等级" + sls.maxlevel);
                    this["price"].target.gameObject.SetActive(false);
                    this["goldIcon"].target.gameObject.SetActive(false);
                    this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg1));
                    this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg2));
                    this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg3));
                }
                else {
                    this["price"].target.gameObject.SetActive(true);
                    this["goldIcon"].target.gameObject.SetActive(true);
                    // Uses the same cap arithmetic as ClickLevel, so the price shown is what a
                    // click would charge with the same coins.
                    int tempCanLevel = BoardData.ShareInstance.skillChangeLv;
                    BigInteger cost;
                    BigInteger otherCost;
                    BigInteger nextCost;
                    int reachLevel;
                    BigNumber hecost;
					int tempUnlocklevel = sls.maxlevel;
                    if (tempCanLevel == BoardData.ShareInstance.MaxCountUI) {
                        reachLevel = GameManager.MGameData.GetSkillCanLevelUp(tempCurLevel, GameManager.MGameData.MPlayerInfo.coin, out cost, out otherCost, tempUnlocklevel, out nextCost);
                        // When unaffordable, nextCost and X1 are shown on a grey button; otherwise
                        // cost and the levels gained are shown on orange, so going from 23 to a
                        // reachLevel of 30 reads X7.
                        if (reachLevel <= tempCurLevel) {
                            hecost = new BigNumber(nextCost.ToString());
                            this["price"].Set(hecost.ToHeString());
                            this["upgradeinfo"].Set("等级提升X" + 1);

                            //按钮颜色
                            this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg1));
                            this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg2));
                            this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg3));
                        } else {
                            hecost = new BigNumber(cost.ToString());
                            this["price"].Set(hecost.ToHeString());
                            this["upgradeinfo"].Set("等级提升X" + (reachLevel - tempCurLevel));
                            
                            //按钮颜色
                            this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg1));
                            this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg2));
                            this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg3));
                        }
                    } else {
                        // Next multiple of 10 or 100, or one level, clamped to maxlevel as in
                        // ClickLevel.
                        if (tempCanLevel == 10) {
                            tempUnlocklevel = tempCurLevel + (10 - tempCurLevel % 10);
                        }
                        else if (tempCanLevel == 100) {
                            tempUnlocklevel = tempCurLevel + (100 - tempCurLevel % 100);
                        }
                        else {
                            tempUnlocklevel = tempCurLevel + 1;
                        }
						tempUnlocklevel = Mathf.Min (sls.maxlevel, tempUnlocklevel);
                        reachLevel = GameManager.MGameData.GetSkillCanLevelUp(tempCurLevel, GameManager.MGameData.MPlayerInfo.coin, out cost, out otherCost, tempUnlocklevel, out nextCost);
                        if (reachLevel <= tempCurLevel) {
                            hecost = new BigNumber(nextCost.ToString());
                            this["price"].Set(hecost.ToHeString());
                            this["upgradeinfo"].Set("等级提升X" + 1);

                            //按钮颜色
                            this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg1));
                            this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg2));
                            this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg3));
                        } else {
                            hecost = new BigNumber(cost.ToString());
                            this["price"].Set(hecost.ToHeString());
                            this["upgradeinfo"].Set("等级提升X" + (reachLevel - tempCurLevel));
                            
                            //按钮颜色
                            this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg1));
                            this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg2));
                            this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg3));
                        }
                    }
                }
			}
			else if (sls.id == 8) {   //声望
                // The prestige row never shows a price or coin icon.
                this["price"].target.gameObject.SetActive(false);
                this["goldIcon"].target.gameObject.SetActive(false);
                this["btn"].target.gameObject.SetActive(true);
                // From gate level 80 the button is orange with its label at y -37; below that, bg2
                // and bg3 are hidden, bg1 turns dark grey and the label sits at y -15.
                if (GameManager.MGameData.MPlayerInfo.gateLevel >= 80) {
                    this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg1));
                    this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg2));
                    this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg3));
                    this["upgradeinfo"].Set("转生");
                    this["upgradeinfo"].target.transform.localPosition = Vector3.up * -37;
                    this["bg3"].target.gameObject.SetActive(true);
                    this["bg2"].target.gameObject.SetActive(true);
                }else{
                    this["bg3"].target.gameObject.SetActive(false);
                    this["bg2"].target.gameObject.SetActive(false);
                    this["bg1"].Set(new Color(0.337f, 0.337f, 0.337f));
                    this["upgradeinfo"].Set("第80关开放");
                    this["upgradeinfo"].target.transform.localPosition = Vector3.up * -15;
                }
			}
			else {
				// Unlocking compares the current level of the hero with id unlockheroid against
				// unlocklevel.
				int tempHeroId = sls.unlockheroid;
				int tempHeroLevel = sls.unlocklevel;
                // Above level 0 the button is hidden and the info panel shows the cooldown in
                // whole minutes, so a cd of 150 gives 2, plus the duration when lefttime is
                // nonzero.
                if (dls != null && dls.level > 0) {
                    this["btn"].target.gameObject.SetActive(false);
                    this["bg4"].Set(new Color(100f / 255, 100f / 255, 100f / 255));
                    this["bg5"].Set(Color.white);
                    this["skillinfo"].target.gameObject.SetActive(true);
                    if(sls.lefttime==0f){
	                    this["skillinfolabel"].Set("CD:" + (int)(sls.cd / 60f) + "分钟");
                    }else{
                    	this["skillinfolabel"].Set("持续时间:" + sls.lefttime + "秒\n" + "CD:" + (int)(sls.cd / 60f) + "分钟");
                    }
				}
				else {
					int tempHeroCurLevel = GameLogin3D.ShareInstance.GetHeroLevel(tempHeroId);
					// Both branches set the same text; only the grey or orange colour shows
					// whether the hero has reached the level.
					if (tempHeroCurLevel < tempHeroLevel) {
						this["upgradeinfo"].Set("主角" + sls.unlocklevel + "级解锁");

                        //按钮颜色
                        this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg1));
                        this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg2));
                        this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg3));
                    }
                    else {
                        this["upgradeinfo"].Set("主角" + sls.unlocklevel + "级解锁");

                        //按钮颜色
                        this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg1));
                        this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg2));
                        this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg3));
                    }
                    // Layout shared by both locked cases: the button is visible, the price is
                    // emptied, the price icon and two background layers are hidden, the label
                    // moves to y -15 and the info panel is hidden.
                    this["btn"].target.gameObject.SetActive(true);
                    this["price"].Set(string.Empty);
					this["priceicon"].target.gameObject.SetActive(false);
					this["bg3"].target.gameObject.SetActive(false);
					this["bg2"].target.gameObject.SetActive(false);
					this["bg1"].Set(new Color(0.337f, 0.337f, 0.337f));
					this["upgradeinfo"].target.gameObject.transform.localPosition = new Vector3(0, -15f, 0);
					this["bg4"].Set(new Color(48f / 255, 48f / 255, 48f / 255));
					this["bg5"].Set(new Color(128f / 255, 124f / 255, 120f / 255));
					this["skillinfo"].target.gameObject.SetActive(false);
				}
			}
		}
	}

    /// <summary>
    /// Lighter refresh for coin changes: for record 1 below maxlevel it recomputes price, step
    /// count and colour, and leaves level labels and visibility as UpdateDpsSelf set them. Other
    /// records and the maximum level are left untouched.
    /// </summary>
    public void UpdateCoinSelf() {
		if (sls != null) {
			if (sls.id == 1) {   //主角
				int tempCurLevel = dls == null ? 0 : dls.level;
                if (tempCurLevel >= sls.maxlevel) {
                }
                else {
                    int tempCanLevel = BoardData.ShareInstance.skillChangeLv;
                    BigInteger cost;
                    BigInteger otherCost;
                    BigInteger nextCost;
                    int reachLevel;
                    BigNumber hecost;
					int tempUnlocklevel = sls.maxlevel;
                    // Same two cap modes and affordability split as UpdateDpsSelf.
                    if (tempCanLevel == BoardData.ShareInstance.MaxCountUI) {
                        reachLevel = GameManager.MGameData.GetSkillCanLevelUp(tempCurLevel, GameManager.MGameData.MPlayerInfo.coin, out cost, out otherCost, tempUnlocklevel, out nextCost);
                        if (reachLevel <= tempCurLevel) {
                            hecost = new BigNumber(nextCost.ToString());
                            this["price"].Set(hecost.ToHeString());
                            this["upgradeinfo"].Set("等级提升X" + 1);

                            //按钮颜色
                            this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg1));
                            this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg2));
                            this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg3));
                        } else {
                            hecost = new BigNumber(cost.ToString());
							this["price"].Set(hecost.ToHeString());
                            this["upgradeinfo"].Set("等级提升X" + (reachLevel - tempCurLevel));
                            //按钮颜色
                            this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg1));
                            this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg2));
                            this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg3));
                        }
                    } else {
                        if (tempCanLevel == 10) {
                            tempUnlocklevel = tempCurLevel + (10 - tempCurLevel % 10);
                        }
                        else if (tempCanLevel == 100) {
                            tempUnlocklevel = tempCurLevel + (100 - tempCurLevel % 100);
                        }
                        else {
                            tempUnlocklevel = tempCurLevel + 1;
                        }
						tempUnlocklevel = Mathf.Min (sls.maxlevel, tempUnlocklevel);
                        reachLevel = GameManager.MGameData.GetSkillCanLevelUp(tempCurLevel, GameManager.MGameData.MPlayerInfo.coin, out cost, out otherCost, tempUnlocklevel, out nextCost);
                        if (reachLevel <= tempCurLevel) {
                            hecost = new BigNumber(nextCost.ToString());
                            this["price"].Set(hecost.ToHeString());
                            this["upgradeinfo"].Set("等级提升X" + 1);
                            
                            //按钮颜色
                            this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg1));
                            this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg2));
                            this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg3));
                        } else {
                            hecost = new BigNumber(cost.ToString());
                            this["price"].Set(hecost.ToHeString());
                            this["upgradeinfo"].Set("等级提升X" + (reachLevel - tempCurLevel));
                            
                            //按钮颜色
                            this["upgradebg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg1));
                            this["upgradebg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg2));
                            this["upgradebg3"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg3));
                        }
                    }
                }
			}
			else {
			}
		}
	}
    #endregion
    /// <summary>
    /// Returns 0 in every case.
    /// </summary>
    public int UIReminder() {
        return 0;
    }


}

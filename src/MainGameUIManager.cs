/*
 * Drives the main game screen. ShowMainGameUI instantiates the prefab, and InitUI registers the
 * static instance, builds six tabbed sub panels, draws can buffs and leader skills, sets the
 * reminder badges and starts the cooldown coroutines. ShowSubPanel and ShowMiniSubPanel switch
 * among the tabs through CurSubPanelIndex, whose setter animates the tab icons. subPanelHasShown
 * and subPanelIsShowing track whether the panel area is expanded and whether its slide tween is
 * still running. Each frame, OnUpdate expires store buffs, resets daily tasks when the day
 * changes, and forwards Escape or Menu to an Android activity call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainGameUIManager : BaseUI
{
	private static MainGameUIManager _instance;
	/// <summary>
	/// Static, so it outlives this instance; InitUI sets it back to false each time the screen is
	/// built.
	/// </summary>
	public static bool isPrestige = false;
	/// <summary>
	/// Shared list of open popup panels; CloseAllPopupPanelsByTutorial releases its first entry
	/// until the list is empty.
	/// </summary>
	public static List<GameObject> popupPanels = new List<GameObject>();
	private GameObject curSubPanel;
	/// <summary>
	/// 1-based tab number, so tab n uses panels[n - 1]; it is 0 only until ShowSubPanels sets the
	/// first tab.
	/// </summary>
	private int curSubPanelIndex;
	/// <summary>
	/// ShowSubPanels fills this in a fixed order: leader, hero, can, equipment, artifact, store.
	/// </summary>
	public List<GameObject> panels = new List<GameObject>();

    [HideInInspector]
    public LeaderUIManager _leaderUIManager;

    [HideInInspector]
    public HeroUIManager _heroUIManager;

    [HideInInspector]
    public CanUIManager _canUIManager;

    [HideInInspector]
    public EquipmentUIManager _equipmentUIManager;

    [HideInInspector]
    public ArtifactUIManager _artifactUIManager;

	[HideInInspector]
	public StoreUIManager _storeUIManager;

    /// <summary>
    /// Time.time of the last accepted ShowSubPanel call, used to ignore taps less than 0.3 seconds
    /// apart.
    /// </summary>
    private float clickTime;
    [HideInInspector]
    public bool freeFresh;
    [HideInInspector]
    public StoreUIManager.Purchase_State purchaseState1;
    [HideInInspector]
    public int seconds1;
    [HideInInspector]
    public float startTime1;
    [HideInInspector]
    public StoreUIManager.Purchase_State purchaseState2;
    [HideInInspector]
    public int seconds2;
    [HideInInspector]
    public float startTime2;
    /// <summary>
    /// Whether the sub panel area is expanded (slid up) rather than collapsed.
    /// </summary>
    private bool subPanelHasShown;
    /// <summary>
    /// Set while a slide tween runs, so ShowSubPanel ignores further taps until the tween's finish
    /// callback clears it.
    /// </summary>
    private bool subPanelIsShowing;
    /// <summary>
    /// Buff controls currently shown, matched to database rows by st_id.
    /// </summary>
    private List<CanBuffCtrl> canBuffList = new List<CanBuffCtrl>();
    /// <summary>
    /// Leader skill controls keyed by skill id, so each id is drawn once.
    /// </summary>
    public Dictionary<int, LeaderSkillCtrl> leaderSkillList = new Dictionary<int, LeaderSkillCtrl>();

    private TweenScale tscanicon;
    private TweenScale tsequipicon;

    private UpgradeSkillData usd;
    private StFarmerUpgrade sfu;
    /// <summary>
    /// Coin values for the four heroes, read from upgrade row 1 in InitUI.
    /// </summary>
    public List<BigInteger> heroCoins;

    /// <summary>
    /// The six blocker objects e1 to e6, in order, toggled by ShowEnableTouch.
    /// </summary>
    private List<GameObject> _colls = new List<GameObject>();

    public bool firstOpen = true;

    public static MainGameUIManager ShareInstance
	{
		get
		{
			return _instance;
		}
	}

    public int CurSubPanelIndex
    {
        get 
        {
            return curSubPanelIndex;
        }
        // Moves the tab highlight in two steps. The old tab's icon drops to y 40, darkens to alpha
        // 90/255, scales from 1.25 back to 1 and hides its label. The new tab's icon then rises to
        // y 65, turns white, scales up to 1.25 and shows its label. Last, the select marker moves
        // to the x of the matching btngrid child at y 53.
        set
        {
			// While the index is still 0 there is no old tab to reset, so the first assignment
			// only stores the value, with no animation or highlight.
			if(curSubPanelIndex==0)
			{
				curSubPanelIndex = value;
				return;
			}
			this["icon"+curSubPanelIndex].target.transform.localPosition = Vector3.up*40;
            this["icon" + curSubPanelIndex].Set(new Color(0,0,0,90f/255));
            TweenScale ts1 = UITweener.Begin<TweenScale>(this["icon" + curSubPanelIndex].target.gameObject, 0.2f);
            ts1.from = Vector3.one * 1.25f;
            ts1.to = Vector3.one;
            ts1.SetOnFinished(new EventDelegate(() =>
            {
                Destroy(ts1);
            }));
            this["label" + curSubPanelIndex].target.gameObject.SetActive(false);
            curSubPanelIndex = value;
			this["icon"+curSubPanelIndex].target.transform.localPosition = Vector3.up*65;
            this["icon" + curSubPanelIndex].Set(Color.white);
            TweenScale ts = UITweener.Begin<TweenScale>(this["icon" + curSubPanelIndex].target.gameObject, 0.2f);
            ts.from = Vector3.one;
            ts.to = Vector3.one * 1.25f;
            ts.SetOnFinished(new EventDelegate(() => 
                {
                    Destroy(ts);
                }));
            this["select"].target.gameObject.SetActive(true);
            // Tab n lines up with btngrid child n - 1.
            this["select"].Set(new Vector3(this["btngrid"].target.transform.GetChild(curSubPanelIndex - 1).localPosition.x, 53, 0));
            this["label" + curSubPanelIndex].target.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only replaces data for skills already shown; unknown ids are ignored.
    /// </summary>
    public void UpdateLeaderSkillCtrl(int skillId, DyLeaderSkill sld)
    {
        if (this.leaderSkillList.ContainsKey(skillId))
        {
            this.leaderSkillList[skillId].dyLeaderSkill = sld;
        }
    }

    /// <summary>
    /// Adds the main game prefab under the UI root, renames it and runs InitUI before returning the
    /// object.
    /// </summary>
    public static GameObject ShowMainGameUI()
	{
		GameObject go = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/MainGameUIPanel"));
		MainGameUIManager ui = go.GetComponent<MainGameUIManager>();
		ui.gameObject.name = "MainGameUI";
		ui.InitUI();
		return ui.gameObject;
	}

	private void InitUI()
	{
		// Registered before anything else in InitUI, so ShareInstance is already valid for every
		// later step.
		_instance = this;
		UIState = UIDefine.UI_State_Enum.E_Ready;
		MainGameUIManager.isPrestige = false;

        _colls.Add(this["e1"].target.gameObject);
        _colls.Add(this["e2"].target.gameObject);
        _colls.Add(this["e3"].target.gameObject);
        _colls.Add(this["e4"].target.gameObject);
        _colls.Add(this["e5"].target.gameObject);
        _colls.Add(this["e6"].target.gameObject);

        tscanicon = this["canicon"].target.GetComponent<TweenScale>();
        tsequipicon = this["equipicon"].target.GetComponent<TweenScale>();

		this.UpdateDamegeData();
		this.UpdateCanBuffs();
		this.UpdateLeaderSkills();
		// The sub panels must exist before the reminder calls below, which read _leaderUIManager
		// and call into the can, hero and artifact managers.
		this.ShowSubPanels();
		this.sfu = MonoSingleton<DBManager>.ShareInstance.MStFarmerUpgradeDB.GetObjectByID(1);
		this.heroCoins = new List<BigInteger>
		{
			sfu.hero1coin,
			sfu.hero2coin,
			sfu.hero3coin,
			sfu.hero4coin
		};
        this.LeaderUIReminder();
        this.CanUIReminder();
		this.ArtifactUIReminder();

		// The out flag is not used here; only the badge update matters.
		bool flag = false;
		this.DailyTaskUIReminder(out flag);
		// Four independent cooldown coroutines; DailyTaskBuffTimer runs once for reward 3 and once
		// for reward 4.
		StartCoroutine(FreeDrawTimer());
		StartCoroutine(FreeFreshTimer());
        StartCoroutine(DailyTaskBuffTimer(3));
        StartCoroutine(DailyTaskBuffTimer(4));

        MonoSingleton<GameInput>.ShareInstance.UpdateSkillData();
		MonoSingleton<GameInput>.ShareInstance.UpdateSimple(UpdateInput_Type_Enum.E_SubZombieHp);
		MonoSingleton<GameInput>.ShareInstance.UpdateSimple(UpdateInput_Type_Enum.E_SkillLifeTime);
        MonoSingleton<GameInput>.ShareInstance.UpdateSimple(UpdateInput_Type_Enum.E_10Lv);
        this.UpdateAutoClick();
    }

    /// <summary>
    /// For each can buff row, adds a control under the canbuffgrid child whose index equals the
    /// buff type, unless a control with the same st_id is already shown. It also releases any shown
    /// control of the same type with a different st_id. Example: a shown type 2 buff with st_id 5
    /// and a new type 2 row with st_id 8 give a new control for 8 and remove the one for 5.
    /// </summary>
    public void UpdateCanBuffs()
    {
        
        List<DyCanBuff> cbs = MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetObjects();
        if (cbs != null && cbs.Count > 0)
        {
            for (int i = 0; i < cbs.Count; i++)
            {
                bool shown = false;
                CanBuffCtrl sameType = null;
                // If several shown controls share the type, only the last one found is replaced.
                foreach(CanBuffCtrl c in canBuffList)
                {
                    if (c.dyCanBuff.st_id == cbs[i].st_id)
                    {
                        shown = true;
                    }
                    else if (c.dyCanBuff.type == cbs[i].type)
                    {
                        sameType = c;
                    }
                }
                if (!shown)
                {
                    canBuffList.Add(CanBuffCtrl.ShowCanBuff(this["canbuffgrid"].target.transform.GetChild(cbs[i].type).gameObject, cbs[i], DeleteCanBuff));
                }
                if (sameType != null)
                {
                    sameType.Release();
                    DeleteCanBuff(sameType);
                }
            }
        }
    }

    /// <summary>
    /// Also passed to every new CanBuffCtrl, so a control can take itself out of the list.
    /// </summary>
    void DeleteCanBuff(CanBuffCtrl canBuff)
    {
        canBuffList.Remove(canBuff);
    }

    public void UpdateLeaderSkills()
    {
        // Only leader skills with ids 2 to 7 get a control.
        List<DyLeaderSkill> lds = MonoSingleton<DBManager>.ShareInstance.MDyLeaderSkillDB.GetObjectsBywheresql("id>=2 and id<=7");
        if (lds != null && lds.Count != 0)
        {
            for (int j = 0; j < lds.Count; j++)
            {
                if (this.leaderSkillList.ContainsKey(lds[j].id))
                {
                    continue;
                }
                LeaderSkillCtrl lc = LeaderSkillCtrl.ShowLeaderSkill(this["skillgrid"].target.gameObject, lds[j].id);
                this.leaderSkillList.Add(lds[j].id, lc);
            }
        }
    }

    public void UpdateLeaderSkillCD()
    {
        foreach (KeyValuePair<int, LeaderSkillCtrl> pair in this.leaderSkillList)
        {
            // Re-reads each shown skill's row by id, so the controls pick up fresh data.
            pair.Value.dyLeaderSkill = MonoSingleton<DBManager>.ShareInstance.MDyLeaderSkillDB.GetObjectByID(pair.Value.dyLeaderSkill.id);
        }
    }

    /// <summary>
    /// Destroys every skill control's object, then empties the dictionary after the loop so the key
    /// collection is not changed while it is being enumerated.
    /// </summary>
    public void RemoveLeaderSkills()
    {
        if (this.leaderSkillList.Count > 0)
        {
            foreach (int id in this.leaderSkillList.Keys)
            {
                GameObject go = this.leaderSkillList[id].gameObject;
                Destroy(go);
            }
            this.leaderSkillList.Clear();
        }
    }

	

	/// <summary>
	/// Writes fixed text into the four damage labels.
	/// </summary>
	private void UpdateDamegeData()
	{
		this["petdamage"].Set("19.26ab");
		this["presentdamage"].Set("965.58aa");
		this["leaderdamage"].Set("965.58aa");
		this["herodamage"].Set("965.58aa");
	}

	/// <summary>
	/// Tab n (1 to 6) maps to panels[n - 1], and only the leader panel starts active. The leader
	/// and can panels get callbacks that redraw skills and buffs.
	/// </summary>
	private void ShowSubPanels()
	{
		this.subPanelHasShown = false;
		// The index is 0 here, so this assignment sets the first tab without any animation.
		this.CurSubPanelIndex = 1;
		this.curSubPanel = LeaderUIManager.ShowLeaderUI(this["subpanelroot"].target.gameObject, UpdateLeaderSkills);
        this.panels.Add(this.curSubPanel);
		this.panels.Add(HeroUIManager.ShowHeroUI(this["subpanelroot"].target.gameObject));
		this.panels[1].SetActive(false);
		this.panels.Add(CanUIManager.ShowCanUI(this["subpanelroot"].target.gameObject, UpdateCanBuffs));
		this.panels[2].SetActive(false);
		this.panels.Add(EquipmentUIManager.ShowEquipmentUI(this["subpanelroot"].target.gameObject));
		this.panels[3].SetActive(false);
		this.panels.Add(ArtifactUIManager.ShowArtifactUI(this["subpanelroot"].target.gameObject));
		this.panels[4].SetActive(false);
        this.panels.Add(StoreUIManager.ShowStoreUI(this["subpanelroot"].target.gameObject));
        this.panels[5].SetActive(false);
        _leaderUIManager = this.panels[0].GetComponent<LeaderUIManager>();
        _heroUIManager = this.panels[1].GetComponent<HeroUIManager>();
        _canUIManager = this.panels[2].GetComponent<CanUIManager>();
        _equipmentUIManager = this.panels[3].GetComponent<EquipmentUIManager>();
        _artifactUIManager = this.panels[4].GetComponent<ArtifactUIManager>();
		_storeUIManager = this.panels[5].GetComponent<StoreUIManager>();
	}

    /// <summary>
    /// Checks exactly the first six panels, so ShowSubPanels must have run first.
    /// </summary>
    public bool HaveShowPanel()
    {
        for (int i = 0; i < 6; i++)
        {
            if (this.panels[i].activeSelf)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Takes a 1-based tab number as text; int.Parse throws on non-numeric input.
    /// </summary>
    public bool HaveShowPanel(string index)
    {
        if (this.panels[int.Parse(index) - 1].activeSelf)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlike the string overloads, this index is 0-based.
    /// </summary>
    public GameObject GetSubPanel(int index)
    {
        return this.panels[index];
    }

    /// <summary>
    /// Handles a tab tap. Taps within 0.3 s of the last accepted one, or during a slide, are
    /// ignored, and "-1" means the current tab. Tapping the current tab toggles the panel area with
    /// a 0.1 s slide. Tapping another tab swaps the active panel and keeps the expanded or
    /// collapsed state. Afterwards the tab's clip size follows the new state, and tabs 1, 2 and 4
    /// refresh their data.
    /// </summary>
    public void ShowSubPanel(string _index)
	{
        if (Time.time - clickTime < 0.3f)
        {
            return;
        }
		if (subPanelIsShowing)
		{
			return;
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		bool hasShow = false;
        int index = 0;
        if (_index.Equals("-1"))
        {
            index = this.CurSubPanelIndex;
        }
        else
        {
            index = int.Parse(_index);
        }
		// Locks out further taps; the toggle path unlocks in the tween callback, the switch path
		// right away.
		subPanelIsShowing = true;
        clickTime = Time.time;
		if (CurSubPanelIndex == index)
		{
            _leaderUIManager.DisableSpring();
            _heroUIManager.DisableSpring();
            _canUIManager.DisableSpring();
            _equipmentUIManager.DisableSpring();
            _artifactUIManager.DisableSpring();
			_storeUIManager.DisableSpring();
			TweenPosition pos = UITweener.Begin<TweenPosition>(this["subpanel"].target.gameObject, 0.1f);
			pos.from = this["subpanel"].target.transform.localPosition;
			// When expanded, the area slides down to y -620 with the triangle turned 180 degrees;
			// when collapsed, it slides up to y 200 with the triangle at 0.
			if (subPanelHasShown)
			{
				pos.to = new Vector3(0, -620.0f, 0);
				this["triangle"].Set(Vector3.forward * 180);
			}
			else
			{
				pos.to = new Vector3(0, 200, 0);
                this["triangle"].Set(UnityEngine.Vector3.zero);
			}
			pos.SetOnFinished(new EventDelegate(() =>
			{
				subPanelIsShowing = false;
				Destroy(pos);
			}));
			// Example: when expanded and the same tab is tapped, hasShow becomes false, so the
			// area collapses.
			hasShow = !subPanelHasShown;

		}
		else
		{
			if (subPanelHasShown)
			{
				hasShow = true;
			}
			else
			{
				hasShow = false;
			}
			curSubPanel.SetActive(false);
            curSubPanel = this.panels[index - 1];
			curSubPanel.SetActive(true);
			subPanelIsShowing = false;
			
		}
        // Setting the index after the swap animates the tab icons from old to new.
        CurSubPanelIndex = index;
		subPanelHasShown = hasShow;
        switch (CurSubPanelIndex)
        {
            case 1:
                _leaderUIManager.UpdateUIPanelClipSize(subPanelHasShown);
                break;
            case 2:
                _heroUIManager.UpdateUIPanelClipSize(subPanelHasShown);
                break;
            case 3:
                _canUIManager.UpdateUIPanelClipSize(subPanelHasShown);
                break;
            case 4:
                _equipmentUIManager.UpdateUIPanelClipSize(subPanelHasShown);
                break;
            case 5:
                _artifactUIManager.UpdateUIPanelClipSize(subPanelHasShown);
                break;
            case 6:
			_storeUIManager.UpdateUIPanelClipSize(subPanelHasShown);
                break;
        }
        if (CurSubPanelIndex == 1)
        {
            LeaderUIManager.ShareInstance.ShowLeaderLevel();
            LeaderUIManager.ShareInstance.UpdateDpsSelf();
        }
        else if (CurSubPanelIndex == 2)
        {
            HeroUIManager.ShareInstance.ShowHeroLevel();
            HeroUIManager.ShareInstance.UpdateDpsSelf();
        }
        else if (CurSubPanelIndex == 4)
        {
            EquipmentUIManager.ShareInstance.UpdateSelf();
        }
	}

	/// <summary>
	/// Collapses the panel area at once without a tween and bypasses the tap lock and the debounce.
	/// It switches to the requested tab if that differs from the current one. The clip size is
	/// always set for the collapsed state, and tabs 1, 2 and 4 refresh their data as in
	/// ShowSubPanel.
	/// </summary>
	public void ShowMiniSubPanel(string _index)
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		int index = int.Parse(_index);
		this["subpanel"].target.transform.localPosition = new Vector3(0, -620.0f, 0);
		this["triangle"].Set(Vector3.forward * 180);
		// The area always ends collapsed; subPanelHasShown stays false from here on.
		subPanelHasShown = false;
		if (this.CurSubPanelIndex == index)
		{
			subPanelHasShown = false;
		}
		else
		{
			if (subPanelHasShown)
			{
				curSubPanel.SetActive(false);
                curSubPanel = this.panels[index - 1];
				curSubPanel.SetActive(true);
                this["triangle"].Set(UnityEngine.Vector3.zero);
			}
			else
			{
				curSubPanel.SetActive(false);
                curSubPanel = this.panels[index - 1];
				curSubPanel.SetActive(true);
				this["triangle"].Set(UnityEngine.Vector3.zero);
			}
		}
		this.CurSubPanelIndex = index;
        switch (CurSubPanelIndex)
        {
            case 1:
                _leaderUIManager.UpdateUIPanelClipSize(false);
                break;
            case 2:
                _heroUIManager.UpdateUIPanelClipSize(false);
                break;
            case 3:
                _canUIManager.UpdateUIPanelClipSize(false);
                break;
            case 4:
                _equipmentUIManager.UpdateUIPanelClipSize(false);
                break;
            case 5:
                _artifactUIManager.UpdateUIPanelClipSize(false);
                break;
            case 6:
			_storeUIManager.UpdateUIPanelClipSize(false);
                break;
        }
		if (CurSubPanelIndex == 1)
		{
			LeaderUIManager.ShareInstance.ShowLeaderLevel();
			LeaderUIManager.ShareInstance.UpdateDpsSelf();
		}
		else if (CurSubPanelIndex == 2)
		{
			HeroUIManager.ShareInstance.ShowHeroLevel();
			HeroUIManager.ShareInstance.UpdateDpsSelf();
		}
        else if (CurSubPanelIndex == 4)
        {
            EquipmentUIManager.ShareInstance.UpdateSelf();
        }
	}

    /// <summary>
    /// Refreshes a tab's data for the tutorial without switching panels or moving the area.
    /// </summary>
    public void ShowSubPanelByGuide(int _index)
    {
        if (_index == 1)
        {
            LeaderUIManager.ShareInstance.ShowLeaderLevel();
            LeaderUIManager.ShareInstance.UpdateDpsSelf();
        }
        else if (_index == 2)
        {
            HeroUIManager.ShareInstance.ShowHeroLevel();
            HeroUIManager.ShareInstance.UpdateDpsSelf();
        }
        else if (_index == 4)
        {
            EquipmentUIManager.ShareInstance.UpdateSelf();
        }
    }

	/// <summary>
	/// Hides the blockers from the first up to and including position index, and shows the rest.
	/// Example: index 2 hides e1 to e3 and shows e4 to e6; index -1 shows all six.
	/// </summary>
	public void ShowEnableTouch(int index)
	{
		for (int i = 0; i < _colls.Count; i++)
		{
			if (i <= index)
			{
				_colls[i].SetActive(false);
			}
			else
			{
				_colls[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Runs the store buff expiry and the daily reset check every frame.
	/// </summary>
	protected override void OnUpdate(float at)
	{
		base.OnUpdate(at);
		this.StoreTimer();
		this.RefreshDailyTask();
        // Escape or Menu calls a Java method named Exit on the current Android activity through
        // UnityPlayer.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {

            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("Exit");
                }
            }
        }
    }

    /// <summary>
    /// One-hour free draw cooldown, stored as a date string under the freedrawtime preference. The
    /// remaining seconds are 3600 minus the time since that date; for example, a draw 20 minutes
    /// ago leaves 2400 s. While waiting, the hero badge is hidden; when done, the preference is
    /// cleared and the badge shown. An empty preference shows the badge at once.
    /// </summary>
    public IEnumerator FreeDrawTimer()
    {
        string freedrawtime = PlayerPrefs.GetString("freedrawtime");
        if (!string.IsNullOrEmpty(freedrawtime))
        {
            float freeDrawStartTime = Time.time;
            // Convert.ToDateTime parses the stored string using the current culture.
            int seconds = 3600 - (int)DateTime.Now.Subtract(Convert.ToDateTime(freedrawtime)).TotalSeconds;
            if (seconds > 0)
            {
                this.UpdateHeroUIReminder(false);
                // The wait is measured in Time.time from when the coroutine started and is checked
                // once a second.
                while (seconds > Time.time - freeDrawStartTime)
                {
                    yield return new WaitForSeconds(1f);
                }
            }
            freedrawtime = string.Empty;
            PlayerPrefs.SetString("freedrawtime", string.Empty);
            this.UpdateHeroUIReminder(true);
        }
        else
        {
            PlayerPrefs.SetString("freedrawtime", string.Empty);
            this.UpdateHeroUIReminder(true);
        }
        yield break;
    }

    /// <summary>
    /// Same pattern as FreeDrawTimer, with a 900 s cooldown counted from the can maker's
    /// userefreshtime. freeFresh stays false during the wait, then becomes true and the can badge
    /// is shown.
    /// </summary>
    public IEnumerator FreeFreshTimer()
    {
        DyCanMaker dyCanMaker = MonoSingleton<DBManager>.ShareInstance.MDyCanMakerDB.GetObjectByID(1);
        if (!string.IsNullOrEmpty(dyCanMaker.userefreshtime))
        {
            this.freeFresh = false;
            float freeFreshStartTime = Time.time;
            int seconds = 900 - (int)DateTime.Now.Subtract(Convert.ToDateTime(dyCanMaker.userefreshtime)).TotalSeconds;
            if (seconds > 0)
            {
				// During the cooldown, the badge is hidden only if no can can be crafted from the
				// stored materials.
				if(!CheckCanUIReminderByMaterial())
				{
					this.UpdateCanUIReminder(false);
				}
                
                while (seconds > Time.time - freeFreshStartTime)
                {
                    yield return new WaitForSeconds(1f);
                }
            }
            this.freeFresh = true;
            this.UpdateCanUIReminder(true);
        }
        else
        {
            this.freeFresh = true;
            this.UpdateCanUIReminder(true);
        }
        yield break;
    }

    /// <summary>
    /// Ends a timed store buff once its seconds have passed since its start. The first resets the
    /// store attack value to 1 and refreshes skill data and leader DPS; the second resets auto
    /// attack speed to 1. Both return the purchase state to Enable, so each check fires once per
    /// purchase.
    /// </summary>
    private void StoreTimer()
    {
        if (this.purchaseState1 == StoreUIManager.Purchase_State.Using && (this.seconds1 <= Time.time - this.startTime1))
        {
            MonoSingleton<BoardData>.ShareInstance.buffs.StoreAttackValue = 1;
            MonoSingleton<GameInput>.ShareInstance.UpdateSkillData();
            this.panels[0].GetComponent<LeaderUIManager>().UpdateDpsSelf();
            this.purchaseState1 = StoreUIManager.Purchase_State.Enable;
        }
        if (this.purchaseState2 == StoreUIManager.Purchase_State.Using && (this.seconds2 <= Time.time - this.startTime2))
        {
            MonoSingleton<BoardData>.ShareInstance.buffs.AutoAttackSpeed = 1;
            this.purchaseState2 = StoreUIManager.Purchase_State.Enable;
        }
    }

    /// <summary>
    /// Four-hour (14400 s) buff for a daily task reward, counted from its gaintime. Id 3 drives
    /// dailyTaskBuff3, and any other id drives dailyTaskBuff4. The flag is true while time remains;
    /// afterwards gaintime is cleared and saved, and the flag is reset.
    /// </summary>
    public IEnumerator DailyTaskBuffTimer(int id)
    {
        DyDailyTaskReward ddtr = MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskRewardDB.GetObjectByID(id);
        if (!string.IsNullOrEmpty(ddtr.gaintime))
        {
            float startTime = Time.time;
            int seconds = 14400 - (int)DateTime.Now.Subtract(Convert.ToDateTime(ddtr.gaintime)).TotalSeconds;
            if (seconds > 0)
            {
                if(id==3)
                {
                    Debug.Log(1);
                    DailyTaskUIManager.dailyTaskBuff3 = true;
                }
                else
                {
                    Debug.Log(2);
                    DailyTaskUIManager.dailyTaskBuff4 = true;
                }
                while (seconds > Time.time - startTime)
                {
                    yield return new WaitForSeconds(1f);
                }
            }
            ddtr.gaintime = string.Empty;
            MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskRewardDB.Update(ddtr);
            if(id == 3)
            {
                DailyTaskUIManager.dailyTaskBuff3 = false;
            }
            else
            {
                DailyTaskUIManager.dailyTaskBuff4 = false;
            }
        }
        else
        {
            if(id==3)
            {
                DailyTaskUIManager.dailyTaskBuff3 = false;
            }
            else
            {
                DailyTaskUIManager.dailyTaskBuff4 = false;
            }
        }
        yield break;
    }

    /// <summary>
    /// Toggles auto attack and redraws its button. When the tutorial is at step 2, it saves step 3
    /// and shows the next step.
    /// </summary>
    public void AutoClickSwitch()
    {
        MonoSingleton<BoardData>.ShareInstance.buffs.AutoAttack = !MonoSingleton<BoardData>.ShareInstance.buffs.AutoAttack;
        this.UpdateAutoClick();
        if (GuideManager.ShareInstance.GuideIndex == 2)
        {
            GuideManager.ShareInstance.SaveGuideIndex(3);
            GuideManager.ShareInstance.GuideShowNext();
        }
    }

    /// <summary>
    /// Normal auto speed (1) shows auto_on at attack speed 2; any other value shows auto_x2 at 3.
    /// Switching auto attack off only changes the sprite.
    /// </summary>
    public void UpdateAutoClick()
    {
        if (MonoSingleton<BoardData>.ShareInstance.buffs.AutoAttack)
        {
            if (MonoSingleton<BoardData>.ShareInstance.buffs.AutoAttackSpeed == 1)
            {
                this["autoclick"].Set("auto_on");
                PlayerCtrl.ShareInstance.ChangeAttackSpeed(2f);
            }
            else
            {
                this["autoclick"].Set("auto_x2");
                PlayerCtrl.ShareInstance.ChangeAttackSpeed(3f);
            }
        }
        else
        {
            this["autoclick"].Set("auto_off");
        }
    }

    /// <summary>
    /// Restarts the can icon's scale tween from its start.
    /// </summary>
    public void CanIconAnim()
    {
        tscanicon.ResetToBeginning();
        tscanicon.PlayForward();
    }

    public void EquipIconAnim()
    {
        tsequipicon.ResetToBeginning();
        tsequipicon.PlayForward();
    }

    #region Reminder

    /// <summary>
    /// Sums each leader's reminder count into badge 1 and hides the badge when the sum is zero.
    /// </summary>
    public void LeaderUIReminder()
    {
		int count = 0;
        if(_leaderUIManager!=null)
        {
            foreach (LeaderCtrl lc in _leaderUIManager.leaderList)
            {
                count += lc.UIReminder();
            }
        }
        if (count > 0)
        {
            this["reminder1"].target.gameObject.SetActive(true);
            this["remindernum1"].Set(count);
        }
        else
        {
            this["reminder1"].target.gameObject.SetActive(false);
        }

    }

    public void UpdateHeroUIReminder(bool active)
    {
        this["reminder2"].target.gameObject.SetActive(active);
        HeroUIManager.ShareInstance.UpdateUIReminder(active);
    }

    /// <summary>
    /// Only ever turns badge 3 on. If it is already visible it returns at once; otherwise it shows
    /// when a can is craftable or a free refresh is available. Hiding goes through
    /// UpdateCanUIReminder.
    /// </summary>
    public void CanUIReminder()
    {
        if (this["reminder3"].target.gameObject.activeSelf)
        {
            return;
        }
		bool craftable = CheckCanUIReminderByMaterial();
		this["reminder3"].target.gameObject.SetActive((craftable || this.freeFresh));
		CanUIManager.ShareInstance.UpdateUIReminder((craftable || this.freeFresh));
    }

    public void UpdateCanUIReminder(bool active)
    {
        this["reminder3"].target.gameObject.SetActive(active);
        CanUIManager.ShareInstance.UpdateUIReminder(active);
    }

	/// <summary>
	/// Checks cans with ids 2, 6, 10 and so on, since (id - 1) % 4 must equal 1. A can counts as
	/// craftable when each of its first three listed material ids has a stored row with num above
	/// 0. Example: materials "3,5,7" with counts 2, 1, 0 stop at the third, so the can is not
	/// craftable.
	/// </summary>
	private bool CheckCanUIReminderByMaterial()
	{
		List<StCan> stcanList = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjects();
		foreach (StCan sc in stcanList)
		{
			if (sc.id == 1)
			{
				continue;
			}
			if ((sc.id - 1) % 4 != 1)
			{
				continue;
			}
			bool craftable = false;
			string[] sts = sc.materials.Split(new char[] { ',' });
			for (int k = 0; k < sts.Length; k++)
			{
				DyMaterial dm = MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.GetDyMaterialByStID(int.Parse(sts[k]));
				if (dm == null || dm.num <= 0)
				{
					break;
				}
				// Reaching the third material means the first three all passed; later materials
				// are not needed, and a can listing fewer than three is never craftable.
				if (k == 2)
				{
					craftable = true;
				}
			}
			if (craftable)
			{
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Badge 4 shows when newEquipmentID is positive, with the count taken from the equipment
    /// panel.
    /// </summary>
    public void EquipmentUIReminder(int newEquipmentID)
    {
        this["reminder4"].target.gameObject.SetActive(newEquipmentID > 0);
        this["remindernum4"].Set(this._equipmentUIManager.UIReminder(newEquipmentID));
    }

    public void UpdateEquipmentUIReminder(int count)
    {
        this["reminder4"].target.gameObject.SetActive(count != 0);
        this["remindernum4"].Set(count);
    }

    /// <summary>
    /// Shows badge 5 with the number 1 when the player's artifact amount reaches the find price.
    /// </summary>
    public void ArtifactUIReminder()
    {
        if (GameManager.MGameData.MPlayerInfo.artifact >= ArtifactUIManager.ShareInstance.findArtifactPrice)
        {
            this["reminder5"].target.gameObject.SetActive(true);
            this["remindernum5"].Set(1);
        }
        else
        {
            this["reminder5"].target.gameObject.SetActive(false);
        }
    }

	#region 每日任务提示
	/// <summary>
	/// Adds up the points of daily tasks whose progress meets the static target, matching the two
	/// lists by position, so dydt needs at least as many rows as stdt. Every 20 points unlock one
	/// reward slot, in order. The badge shows and flag is true if an unlocked slot is not yet
	/// gained. Example: 45 points unlock slots 0 and 1; if slot 0 is gained and slot 1 is not, the
	/// badge shows.
	/// </summary>
	public void DailyTaskUIReminder(out bool flag)
	{
		flag = false;
		int point = 0;
		List<StDailyTask> stdt = MonoSingleton<DBManager>.ShareInstance.MStDailyTaskDB.GetObjects();
		List<DyDailyTask> dydt = MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskDB.GetObjects();
		List<DyDailyTaskReward> dydtr = MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskRewardDB.GetObjects();
		for (int i = 0; i < stdt.Count; i++)
		{
			if (dydt[i].progress >= stdt[i].progress)
			{
				point += stdt[i].point;
			}
		}
		if (point < 20)
		{
			this["dailytaskreminder"].target.gameObject.SetActive(false);
		}
		else
		{
			int unlockedSlots = point/20;
			for (int m = 0; m < dydtr.Count; m++)
			{
				if (m <= unlockedSlots - 1 && !dydtr[m].gained)
				{
					this["dailytaskreminder"].target.gameObject.SetActive(true);
					flag = true;
					return;
				}
			}
			this["dailytaskreminder"].target.gameObject.SetActive(false);
		}
	}

	public bool GetDailyTaskUIReminderState()
	{
		return this["dailytaskreminder"].target.gameObject.activeSelf;
	}

	public void UpdateDailyTaskUIReminder()
	{
		this["dailytaskreminder"].target.gameObject.SetActive(true);
	}

	/// <summary>
	/// Checked every frame. When the day of year differs from the stored day, it saves the new day,
	/// resets every task's progress and every reward's gained flag and gaintime, and clears both
	/// buff flags.
	/// </summary>
	private void RefreshDailyTask()
	{
		if (DateTime.Now.DayOfYear == GameManager.MGameData.MPlayerInfo.day)
		{
			return;
		}
		GameManager.MGameData.MPlayerInfo.day = DateTime.Now.DayOfYear;
		MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
        List<DyDailyTask> dydt = MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskDB.GetObjects();
        foreach (DyDailyTask dyDailyTask in dydt)
        {
            dyDailyTask.progress = 0;
            MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskDB.Update(dyDailyTask);
        }
        List<DyDailyTaskReward> dydtr = MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskRewardDB.GetObjects();
        foreach (DyDailyTaskReward dyDailyTaskReward in dydtr)
        {
            dyDailyTaskReward.gained = false;
            dyDailyTaskReward.gaintime = string.Empty;
            MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskRewardDB.Update(dyDailyTaskReward);
        }
        DailyTaskUIManager.dailyTaskBuff3 = false;
        DailyTaskUIManager.dailyTaskBuff4 = false;
	}
	#endregion 每日任务提示
	#endregion Reminder

    /// <summary>
    /// Nothing in the loop removes entries itself, so it only ends once Release takes each panel
    /// out of popupPanels.
    /// </summary>
    public void CloseAllPopupPanelsByTutorial()
    {
        while (popupPanels.Count > 0)
        {
            popupPanels[0].GetComponent<BaseUI>().Release();
        }
        popupPanels.Clear();
    }

	protected override void OnAwake()
	{
		base.OnAwake();
	}

	protected override void OnRelease()
	{
		base.OnRelease();
	}

	public void ActiveButtomRight(bool flag)
	{
		this["btnRight"].Set(flag);
	}
}

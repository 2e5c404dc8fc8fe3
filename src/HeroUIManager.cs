/*
 * Builds and drives the hero list panel. The panel shows one HeroCtrl for each farmer that has a
 * level above zero and is listed in the player's comma-separated hero config, and it keeps the
 * total-DPS and gold labels current. OnAwake records the instance, caches both labels and
 * subscribes four MessageManager handlers, which OnRelease removes again. The handlers refresh
 * labels or rebuild the grid; a rebuild requested while the panel is hidden is deferred through
 * gridStale to OnEnable. ShowHeroUI instantiates the prefab and runs InitUI, and the upgrade-type
 * buttons set the purchase multiplier in the game data and slide a popup in or out.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class HeroUIManager : BaseUI
{
    /// <summary>
    /// Assigned in OnAwake, so ShareInstance returns null until a panel has awoken, and it returns
    /// the most recently awoken one after that.
    /// </summary>
    private static HeroUIManager _instance = null;
    public float cdTime;
    public static int updateHeroId;

    /// <summary>
    /// OnUpgradeTypeChange uses the value minus one as a child index into upgradebtngrid, so Ten
    /// (2) selects child 1. Nothing matches no switch case there.
    /// </summary>
    public enum UpgradeType
    {
        Nothing = 0,
        One = 1,
        Ten = 2,
        Hundred = 3,
        Max = 4,
    }
    public UpgradeType currentUpgradeType;
    /// <summary>
    /// Replaced as a whole by the out parameter of GetAllHeroDps on every UpdateFarmerDps call.
    /// </summary>
    private Dictionary<int, float> _attackLvs = new Dictionary<int, float>();
    public static HeroUIManager ShareInstance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Returns 0 for any farmer missing from the last computed map, including every farmer before
    /// UpdateFarmerDps first runs.
    /// </summary>
    public float GetFarmerAttackLv(int farmerId)
    {
        if (_attackLvs.ContainsKey(farmerId))
        {
            return _attackLvs[farmerId];
        }
        return 0;
    }

    public BigNumber _allDps = new BigNumber("0.0");

    private BigNumber GetAllDps()
    {
        return GameManager.MGameData.GetAllHeroDps(out _attackLvs);
    }

    private UILabel _dpsNum;
    public void UpdateFarmerDps()
    {
        _allDps = GetAllDps();
        // The total is passed through a string into a new BigNumber before formatting, and
        // achievement 4 receives its integer string parsed in base 10.
        _dpsNum.text = new BigNumber(_allDps.ToString()).ToHeString();
        AchievementUIManager.UpdateAchievementState(4, new BigInteger(_allDps.ToIntString(), 10));
    }

    private UILabel _labelGold;
    private UIGrid _grid;
    public List<HeroCtrl> heroList = new List<HeroCtrl>();
    /// <summary>
    /// Rebuilt from the split heroconfig in UpDataGrid; farmer ids are matched against it as
    /// strings.
    /// </summary>
    private List<string> heroConfigList = new List<string>();
    private UIPanel panel;
    /// <summary>
    /// Set by UpdateUIPanelClipSize; UpDataGrid reads it to decide what to pass to the scroll view.
    /// </summary>
    private bool isFullSize;

    /// <summary>
    /// The setter always updates the label, the game-data level and the popup, even when the value
    /// is unchanged, and each set toggles the popup's direction.
    /// </summary>
    public HeroUIManager.UpgradeType MCurrentUpgradeType
    {
        get { return currentUpgradeType; }

        set
        {
            currentUpgradeType = value;
            OnUpgradeTypeChange();
            ShowUpgradeButton();
        }
    }

    public static GameObject ShowHeroUI(GameObject parent)
    {
        GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/HeroUIPanel"));
        HeroUIManager hero = go.GetComponent<HeroUIManager>();
        hero.gameObject.name = "HeroPanel";
        hero.InitUI();

        return hero.gameObject;
    }

    private void InitUI()
    {
        // _grid must be assigned before UpDataGrid runs, because UpDataGrid clears and repositions
        // through it.
        _grid = this["herogrid"].target.gameObject.GetComponent<UIGrid>();
        UpDataGrid();

        this["herogrid"].target.gameObject.GetComponent<UIGrid>().Reposition();
        UIState = UIDefine.UI_State_Enum.E_Ready;

        ShowHeroLevel();
        UpdateCoinSelf();

        // panel is assigned last. UpdateUIPanelClipSize and DisableSpring dereference it, so they
        // fail if called before InitUI.
        panel = this["panel"].target.GetComponent<UIPanel>();
    }
    public void ShowHeroLevel()
    {
        // Shows the max label when heroChangeLv equals MaxCountUI, otherwise the multiplier: a
        // heroChangeLv of 10 gives "购买x10".
        if(MonoSingleton<BoardData>.ShareInstance.heroChangeLv == MonoSingleton<BoardData>.ShareInstance.MaxCountUI)
        {
            this["currentupgradetype"].Set("购买最大");
        }else
        {
            this["currentupgradetype"].Set("购买x" + MonoSingleton<BoardData>.ShareInstance.heroChangeLv);
        }
        
    }
    protected override void OnUpdate(float at)
    {
        base.OnUpdate(at);

        UpdateGuideCreateHero();
    }
    /// <summary>
    /// index follows heroList order as built by UpDataGrid; an index out of range throws.
    /// </summary>
    public void ShowHand(int index)
    {
        heroList[index].ShowHand(true);
    }

    public void HideHand(int index)
    {
        heroList[index].ShowHand(false);
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        _instance = this;
        _dpsNum = this["dps"].target.gameObject.GetComponent<UILabel>();
        _labelGold = this["goldNum"].target.gameObject.GetComponent<UILabel>();
        // ".0" is appended so BigNumber gets a decimal string: a coin value of 1500 becomes
        // "1500.0". The same pattern recurs wherever the gold label is set.
        _labelGold.text = new BigNumber(GameManager.MGameData.MPlayerInfo.coin + ".0").ToHeString();

        // Each listener added here has a matching RemoveListener in OnRelease; keep the two lists
        // in step.
        Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_Currency_Change.ToString(), MessageCurrencyChange);
        Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_FarmerUILevelChange.ToString(), MessageFarmerUILevelChange);
        Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_FarmerLevelUpdate.ToString(), MessageFarmerLevelChange);
        Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_FarmerCreate.ToString(), MessageFarmerCreate);
    }

    protected override void OnRelease()
    {
        base.OnRelease();

        Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_Currency_Change.ToString(), MessageCurrencyChange);
        Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_FarmerUILevelChange.ToString(), MessageFarmerUILevelChange);
        Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_FarmerLevelUpdate.ToString(), MessageFarmerLevelChange);
        Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_FarmerCreate.ToString(), MessageFarmerCreate);
    }

    public void MessageFarmerLevelChange(MessageInfo mess)
    {
        // The message content must parse as an int, or int.Parse throws.
        int stId = int.Parse( mess.Content.ToString());
        // The value 999 refreshes every hero and leaves only the first one active; any other value
        // refreshes only the heroes with that id.
        if(stId == 999)
        {
            for (int i = 0; i < heroList.Count; i++)
            {
                heroList[i].UpdateDpsSelf();
                if (i == 0)
                {
                    heroList[i].gameObject.SetActive(true);
                }
                else
                {
                    heroList[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            UpdateDpsSelfOne(stId);
        }

    }

    /// <summary>
    /// Set when a farmer is created while the panel is hidden; OnEnable clears it and rebuilds.
    /// </summary>
    private bool gridStale;

    public void MessageFarmerCreate(MessageInfo mess)
    {
        // Updates are skipped while the panel is hidden; OnEnable rebuilds the grid when it is
        // shown again.
        if (this.gameObject.activeSelf == true)
        {
            UpDataGrid();
            UpdateDpsSelf();
        }
        else
        {
            gridStale = true;
        }
    }

    /// <summary>
    /// Unlike farmer creation, a level change that arrives while the panel is hidden is dropped
    /// rather than deferred.
    /// </summary>
    public void MessageFarmerUILevelChange(MessageInfo mess)
    {
        
        if (this.gameObject.activeSelf == true)
        {
            UpdateDpsSelf();
        }
    }

    public void MessageCurrencyChange(MessageInfo mess)
    {
        if (this.gameObject.activeSelf == true)
        {
            UpdateCoinSelf();
        }
    }

    protected override void OnStart()
    {
        base.OnStart();

    }

    /// <summary>
    /// Flipped on every ShowUpgradeButton call: the first call slides the popup to the origin, the
    /// next to (800, 0, 0), and so on.
    /// </summary>
    private bool upgradeButtonHasShown;

    [HideInInspector]
    public AnimationCurve curve;

    public void ShowUpgradeButton()
    {
        TweenPosition pos = UITweener.Begin<TweenPosition>(this["upgradepopup"].target.gameObject, 0.15f);
        pos.from = this["upgradepopup"].target.transform.localPosition;
        if (upgradeButtonHasShown == true)
        {
            pos.to = new Vector3(800, 0, 0);
        }
        else
        {
            pos.to = Vector3.zero;
        }

        pos.animationCurve = curve;
        // Destroys the tween component once the 0.15 second move finishes.
        pos.SetOnFinished(new EventDelegate(delegate ()
        {
            UnityEngine.Object.Destroy(pos);
        }));

        upgradeButtonHasShown = !upgradeButtonHasShown;
    }

    public void ChangeUpgradeType(string type)
    {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        // The button passes the enum value as text, so "3" becomes Hundred; non-numeric text
        // throws.
        MCurrentUpgradeType = (UpgradeType)(int.Parse(type));
    }

    private void OnUpgradeTypeChange()
    {
        switch (MCurrentUpgradeType)
        {
            case UpgradeType.One:
                this["currentupgradetype"].Set("购买x" + 1);
                GameManager.MGameData.ChangeHeroUILevel(1, true);
                break;
            case UpgradeType.Ten:
                this["currentupgradetype"].Set("购买x" + 10);
                GameManager.MGameData.ChangeHeroUILevel(10, true);
                break;
            case UpgradeType.Hundred:
                this["currentupgradetype"].Set("购买x" + 100);
                GameManager.MGameData.ChangeHeroUILevel(100, true);
                break;
            case UpgradeType.Max:
                this["currentupgradetype"].Set("购买最大");
                // Max uses BoardData.MaxCountUI as the level step instead of a fixed count.
                GameManager.MGameData.ChangeHeroUILevel(MonoSingleton<BoardData>.ShareInstance.MaxCountUI, true);
                break;
        }
        // Moves the selection marker onto the button child whose index is the enum value minus
        // one.
        this["select"].Set(this["upgradebtngrid"].target.transform.GetChild((int)MCurrentUpgradeType - 1).localPosition);
    }

    public void UpdateDpsSelfOne(int stId)
    {
        UpdateFarmerDps();
        _labelGold.text = new BigNumber(GameManager.MGameData.MPlayerInfo.coin + ".0").ToHeString();


         

        // Every hero is checked, so all entries sharing the id are refreshed.
        for (int i = 0; i < heroList.Count; i++)
        {
            if(heroList[i].stFarmer.id == stId)
            {
                heroList[i].UpdateDpsSelf();
            }
        }




    }

    public void UpdateDpsSelf()
    {
        UpdateFarmerDps();
        _labelGold.text = new BigNumber(GameManager.MGameData.MPlayerInfo.coin + ".0").ToHeString();
        for (int i = 0; i < heroList.Count; i++)
        {
            heroList[i].UpdateDpsSelf();
        }
    }
    public void UpdateCoinSelf()
    {
        _labelGold.text = new BigNumber(GameManager.MGameData.MPlayerInfo.coin + ".0").ToHeString();
    }
    private void OnEnable()
    {
        if (_labelGold != null)
            _labelGold.text = new BigNumber(GameManager.MGameData.MPlayerInfo.coin + ".0").ToHeString();
        if (gridStale)
        {
            gridStale = false;
            UpDataGrid();
            UpdateDpsSelf();
        }
    }
    public void OpenHeroConfigureUI()
    {
        HeroConfigureUIManager.ShowHeroConfigureUI();
    }
    public void OpenDrawHeroCardUI()
    {
        DrawHeroCardPopup.ShowDrawHeroCardPopup();
    }
    public void UpDataGrid()
    {
        // DestroyImmediate is needed here: Object.Destroy is deferred to the end of the frame, so
        // childCount would never drop and the loop would not end.
        while (_grid.transform.childCount > 0)
        {
            GameObject.DestroyImmediate(_grid.transform.GetChild(0).gameObject);
        }
        heroList.Clear();
        string[] str = GameManager.MGameData.MPlayerInfo.heroconfig.Split(',');
        heroConfigList = new List<string>(str);
        // heroList follows the enumeration order of the farmer cache, which ShowHand and HideHand
        // indexes rely on.
        Dictionary<int, StFarmer> farmers = GameManager.MGameData.GetFarmerCache();
        foreach (KeyValuePair<int, StFarmer> item in farmers)
        {
            if (item.Value.level > 0)
            {
                if (heroConfigList.Contains(item.Key.ToString()))
                {
                    GameObject heroObj = HeroCtrl.ShowHero(this["herogrid"].target.gameObject, item.Value);
                    HeroCtrl hero = heroObj.GetComponent<HeroCtrl>();

                    heroList.Add(hero);
                }
            }
        }
        _grid.Reposition();

        // Passes false only in full-size mode with seven or fewer heroes; otherwise it passes
        // true.
        this["heroscrollview"].Set(isFullSize ? _grid.transform.childCount > 7 : true);
    }

    public void UpdateUIReminder(bool active)
    {
        this["reminder"].target.gameObject.SetActive(active);
    }

    public void UpdateUIPanelClipSize(bool full)
    {
        isFullSize = full;
        UpdateUIPanelClipSize(panel, _grid, full);
    }

    /// <summary>
    /// Also used by the Leader, Can, Equipment and Artifact tabs, whose scroll panels have the same
    /// clip sizes.
    /// </summary>
    public static void UpdateUIPanelClipSize(UIPanel panel, UIGrid _grid, bool full)
    {
        // The offset subtracts the panel's local y: in full mode with y = -100, the offset becomes
        // (0, -620).
        panel.clipOffset = full ? new Vector2(0, -720 - panel.transform.localPosition.y) : new Vector2(0, -310 - panel.transform.localPosition.y);
        panel.baseClipRegion = full ? new Vector4(0, 0, 1085, 1317) : new Vector4(0, 0, 1085, 495);

        // When seven or fewer children fit in full mode, the panel is moved back to the origin and
        // the offset is set to match y = 0.
        if (full == true && _grid.transform.childCount <= 7)
        {
            panel.transform.localPosition = Vector3.zero;
            panel.clipOffset = new Vector2(0, -720);

        }
    }

    public void DisableSpring()
    {
        panel.GetComponent<UIScrollView>().DisableSpring();
    }

    public void UpdateGuideCreateHero()
    {
        // OnUpdate calls this every frame. The guide fires only in a frame where draw or config
        // was hidden, after both are made visible.
        if (GameManager.MGameData.MPlayerInfo.gateLevel >= 7)
        {
            if (!this["draw"].target.gameObject.activeSelf || !this["config"].target.gameObject.activeSelf)
            {
                this["draw"].target.gameObject.SetActive(true);
                this["config"].target.gameObject.SetActive(true);
                GuideManager.ShareInstance.NewGuide7ForCreateHero();
            }
        }
    }

}

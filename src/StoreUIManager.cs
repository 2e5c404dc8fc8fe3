/*
 * Runs the in-game store panel: it shows the diamond balance, colours the five diamond-priced item
 * buttons by affordability, and counts down two timed buffs. It also applies each item's effect
 * and starts external payments for the five recharge options. ShowStoreUI instantiates the panel
 * and calls InitUI, which first restores both buffs from their persisted purchase times and then
 * draws the UI. After that, OnUpdate redraws every frame and expires the buffs when their time
 * runs out. Buy reads the clicked id into purchaseId and either applies it directly or starts a
 * payment. OnPurchaseConfirm applies whichever id was stored last, and it is also what credits
 * diamonds for ids 6–10.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StoreUIManager : BaseUI
{
    private static StoreUIManager _instance;

    // 枚举类型表示购买的三种状态
    public enum Purchase_State
    {
        /// <summary>
        /// Default state; a buff whose record has no stored purchase time keeps this value, so
        /// neither countdown branch in UpdateUI runs for it.
        /// </summary>
        Nothing,
        Enable,
        Using
    };

    public UIPanel _panel;
    /// <summary>
    /// Written by Buy and read by OnPurchaseConfirm; the confirm step acts on whatever id was
    /// stored last, so the two must run in that order.
    /// </summary>
    public int purchaseId;
    private UILabel _laberNum;
    /// <summary>
    /// Coin reward shown on the panel and paid out by item 1. UpdateUI recomputes it each frame,
    /// except in the E_Init logic state, where it keeps its previous value (zero before the first
    /// computation).
    /// </summary>
    private BigInteger getCoinNum = new BigInteger("0", 10);
    /// <summary>
    /// Diamond prices of items 1–5, indexed by id minus one. They drive only the affordability
    /// checks in Buy and the button colours in UpdateUI. The amounts actually subtracted in
    /// OnPurchaseConfirm are separate literals.
    /// </summary>
    private List<int> prices;

    /// <summary>
    /// Timing state for the double-damage buff, which is backed by the purchase record with store
    /// id 3 and sold as item 3. seconds1 and startTime1 together give the remaining time against
    /// Time.time.
    /// </summary>
    private DyPurchase dyPurchase1;
    private int pasttime1;
    private int seconds1;
    private Purchase_State purchaseState1;
    private float startTime1;
    private float leftTime1;

    /// <summary>
    /// Same timing state for the auto-attack buff, backed by store id 5 and sold as item 5.
    /// </summary>
    private DyPurchase dyPurchase2;
    private int pasttime2;
    private int seconds2;
    private Purchase_State purchaseState2;
    private float startTime2;
    private float leftTime2;
    /// <summary>
    /// Time.time of the last OnPurchaseConfirm; Buy ignores clicks within 0.5 seconds of it.
    /// </summary>
    float cdTime;

    UIPanel panel;
    public static StoreUIManager ShareInstance
    {
        get { return _instance; }
    }

    public StoreUIManager()
    {
        // The five entries map to items 1–5: 100, 100, 100, 50 and 80 diamonds.
        prices = new List<int>();
        prices.Add(100);
        prices.Add(100);
        prices.Add(100);
        prices.Add(50);
        prices.Add(80);
    }

    public static GameObject ShowStoreUI(GameObject parent)
    {
        GameObject pGO = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/StoreUIPanel"));
        StoreUIManager pPopup = pGO.GetComponent<StoreUIManager>();
        pPopup.gameObject.name = "StorePanel";
        // InitUI has to run before the state is set to E_Ready, because it fills the buff timers
        // and the panel reference that later updates and calls rely on.
        pPopup.InitUI();

        pPopup.UIState = UIDefine.UI_State_Enum.E_Ready;

        return pPopup.gameObject;
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        // The static instance is overwritten by each new panel. The currency listener added here
        // is removed again in OnRelease.
        _instance = this;
        Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_Currency_Change.ToString(), MessageCurrencyChange);
    }
    protected override void OnRelease()
    {
        base.OnRelease();

        Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_Currency_Change.ToString(), MessageCurrencyChange);
    }
    private void InitUI()
    {
        this["diamond"].Set(GameManager.MGameData.MPlayerInfo.diamond.ToString());
        // The buffs are restored before the first UpdateUI so that the first frame already shows
        // their remaining time.
        InitPurchaseTimer();
        UpdateUI();
        // This panel is found by name and used only by UpdateUIPanelClipSize and DisableSpring, so
        // those must not be called before InitUI.
        panel = this["panel"].target.GetComponent<UIPanel>();

        DataRecorder.Begin("打开商城界面");
    }

    private void InitPurchaseTimer()
    {
        // Restores each buff from wall-clock time, since the in-session countdown uses Time.time,
        // which does not survive a restart. A non-empty purchase time is parsed back and compared
        // with a 7200-second window.
        dyPurchase1 = MonoSingleton<DBManager>.ShareInstance.MDyPurchaseDB.GetDyPurchaseByStID(3);
        if (!String.IsNullOrEmpty(dyPurchase1.purchasetime))
        {
            // Seconds since purchase, truncated to an int. For example, a purchase 30 minutes ago
            // gives 1800.
            pasttime1 = (int)(System.DateTime.Now.Subtract(Convert.ToDateTime(dyPurchase1.purchasetime))).TotalSeconds;
            if (pasttime1 < 7200)
            {
                MonoSingleton<BoardData>.ShareInstance.buffs.StoreAttackValue = new BigInteger("2", 10);
                MonoSingleton<GameInput>.ShareInstance.UpdateSkillData();
                MainGameUIManager.ShareInstance.panels[0].GetComponent<LeaderUIManager>().UpdateDpsSelf();
                // Remaining time; with 1800 seconds elapsed this is 5400, counted down from the
                // current Time.time. The same values are mirrored into MainGameUIManager so it can
                // track the buff as well.
                seconds1 = 7200 - pasttime1;
                startTime1 = Time.time;
                purchaseState1 = Purchase_State.Using;

                MainGameUIManager.ShareInstance.seconds1 = 7200 - pasttime1;
                MainGameUIManager.ShareInstance.startTime1 = Time.time;
                MainGameUIManager.ShareInstance.purchaseState1 = Purchase_State.Using;
            }
            else
            {
                // The window has passed: the attack multiplier drops back to 1, the stored time is
                // cleared and persisted, and the buff can be bought again.
                MonoSingleton<BoardData>.ShareInstance.buffs.StoreAttackValue = 1;
                MonoSingleton<GameInput>.ShareInstance.UpdateSkillData();
                dyPurchase1.purchasetime = String.Empty;
                MonoSingleton<DBManager>.ShareInstance.MDyPurchaseDB.Update(dyPurchase1);
                purchaseState1 = Purchase_State.Enable;

                MainGameUIManager.ShareInstance.purchaseState1 = Purchase_State.Enable;
            }
        }

        dyPurchase2 = MonoSingleton<DBManager>.ShareInstance.MDyPurchaseDB.GetDyPurchaseByStID(5);
        if (!String.IsNullOrEmpty(dyPurchase2.purchasetime))
        {
            pasttime2 = (int)(System.DateTime.Now.Subtract(Convert.ToDateTime(dyPurchase2.purchasetime))).TotalSeconds;
            if (pasttime2 < 7200)
            {
                // An active auto-attack buff sets the speed to 3, the same value OnPurchaseConfirm
                // uses for item 5.
                MonoSingleton<BoardData>.ShareInstance.buffs.AutoAttackSpeed = 3;
                seconds2 = 7200 - pasttime2;
                startTime2 = Time.time;
                purchaseState2 = Purchase_State.Using;

                MainGameUIManager.ShareInstance.seconds2 = 7200 - pasttime2;
                MainGameUIManager.ShareInstance.startTime2 = Time.time;
                MainGameUIManager.ShareInstance.purchaseState2 = Purchase_State.Using;
            }
            else
            {
                // On expiry the speed returns to 1, the stored time is cleared and persisted, and
                // the state becomes Enable.
                MonoSingleton<BoardData>.ShareInstance.buffs.AutoAttackSpeed = 1;
                dyPurchase2.purchasetime = String.Empty;
                MonoSingleton<DBManager>.ShareInstance.MDyPurchaseDB.Update(dyPurchase2);
                purchaseState2 = Purchase_State.Enable;

                MainGameUIManager.ShareInstance.purchaseState2 = Purchase_State.Enable;
            }
        }
    }

    private void UpdateUI()
    {
        if (MonoSingleton<GameLogin3D>.ShareInstance._state != Logic_State_Enum.E_Init)
        {
            // The reward is 5000 times the current per-kill coin value: the boss value in E_Boss,
            // the zombie value in any other non-initial state. For example, a zombie coin of 3
            // gives 15000.
            getCoinNum = MonoSingleton<GameLogin3D>.ShareInstance._state == Logic_State_Enum.E_Boss
                ? (new BigInteger("5000", 10)) * MonoSingleton<BoardData>.ShareInstance._tempBossCoin
                : (new BigInteger("5000", 10)) * MonoSingleton<BoardData>.ShareInstance._tempZombieCoin;
        }
        this["getdiamond"].Set(String.Format("收到 [c][FFAE00FF]{0}[-][/c]" + "金币", new BigNumber(getCoinNum.ToString()).ToHeString()));
        for (int i = 0; i < prices.Count; i++)
        {
            // Each of buttons btn1–btn5 has three background parts, which turn blue when the
            // balance covers prices[i] and grey otherwise. With 60 diamonds, only btn4 (price 50)
            // is blue.
            this["btn" + (i + 1) + "bg1"].Set(GameManager.MGameData.MPlayerInfo.diamond >= prices[i] ? ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg1) : ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg1));
            this["btn" + (i + 1) + "bg2"].Set(GameManager.MGameData.MPlayerInfo.diamond >= prices[i] ? ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg2) : ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg2));
            this["btn" + (i + 1) + "bg3"].Set(GameManager.MGameData.MPlayerInfo.diamond >= prices[i] ? ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg3) : ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg3));
        }

        // 购买的buff持续时间显示
        if (purchaseState1 == Purchase_State.Using)
        {
            // The remaining time is seconds1 minus the Time.time elapsed since startTime1. For
            // example, 5400 seconds with 600 elapsed displays 4800 seconds.
            if (seconds1 > Time.time - startTime1)
            {
                leftTime1 = seconds1 - (Time.time - startTime1);
                this["time1"].Set(Tools.ParseSecondsToHHMMSS((int)leftTime1));
            }
            else
            {
                // The countdown has run out. This undoes the same steps item 3 applied: the
                // multiplier returns to 1, skills and DPS are refreshed, the persisted time is
                // cleared, and the label is blanked.
                MonoSingleton<BoardData>.ShareInstance.buffs.StoreAttackValue = 1;
                MonoSingleton<GameInput>.ShareInstance.UpdateSkillData();
                MainGameUIManager.ShareInstance.panels[0].GetComponent<LeaderUIManager>().UpdateDpsSelf();
                dyPurchase1.purchasetime = String.Empty;
                MonoSingleton<DBManager>.ShareInstance.MDyPurchaseDB.Update(dyPurchase1);
                this["time1"].Set(String.Empty);
                purchaseState1 = Purchase_State.Enable;
            }
        }

        if (purchaseState2 == Purchase_State.Using)
        {
            if (seconds2 > Time.time - startTime2)
            {
                leftTime2 = seconds2 - (Time.time - startTime2);
                this["time2"].Set(Tools.ParseSecondsToHHMMSS((int)leftTime2));
            }
            else
            {
                // Expiry of the auto-attack buff: the speed is reset, the stored time is cleared,
                // and the label is emptied.
                MonoSingleton<BoardData>.ShareInstance.buffs.AutoAttackSpeed = 1;
                dyPurchase2.purchasetime = String.Empty;
                MonoSingleton<DBManager>.ShareInstance.MDyPurchaseDB.Update(dyPurchase2);
                this["time2"].Set(String.Empty);
                purchaseState2 = Purchase_State.Enable;
            }
        }
    }
    /// <summary>
    /// 钻石数量改变，刷新UI
    /// </summary>
    /// <param name="mess">Message.</param>
    public void MessageCurrencyChange(MessageInfo mess)
    {
        // Only the balance label changes here; the button colours follow the new balance on the
        // next per-frame UpdateUI.
        this["diamond"].Set(GameManager.MGameData.MPlayerInfo.diamond.ToString());
    }

    protected override void OnUpdate(float at)
    {
        base.OnUpdate(at);
        // Calling UpdateUI every frame is what drives both countdowns, their expiry, and the
        // button colours.
        UpdateUI();
    }

    /// <summary>
    /// 开始购买
    /// </summary>
    /// <param name="index"></param>
    public void Buy(string index)
    {
        // This cooldown is started only by OnPurchaseConfirm, so repeated clicks before a
        // confirmation are not throttled by it.
        if(Time.time - cdTime <= 0.5f)
        {
            return;
        }
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        // int.Parse throws on text that is not a number. Ids outside 1–10 fall through to the
        // default case and do nothing.
        purchaseId = int.Parse(index);

        // 0~4商店，不通过弹窗显示确定购买，直接购买
        switch (purchaseId)
        {
            case 1:
                #region 落地生财
                // Items 1–5 are applied only if the balance covers their prices entry; a click the
                // player cannot afford does nothing.
                if (GameManager.MGameData.MPlayerInfo.diamond >= prices[0])
                {
                    OnPurchaseConfirm();
                    // A direct purchase of item 1 also adds 1 to progress on daily task 16.
                    DailyTaskUIManager.UpdateDailyTaskState(16, 1);
                }
                #endregion
                break;
            case 2:
                #region 时间刺客
                if (GameManager.MGameData.MPlayerInfo.diamond >= prices[1])
                {
                    OnPurchaseConfirm();
                }
                #endregion
                break;
            case 3:
                #region 双倍伤害
                if (GameManager.MGameData.MPlayerInfo.diamond >= prices[2])
                {
                    OnPurchaseConfirm();
                }
                #endregion
                break;
            case 4:
                #region 世界末世
                if (GameManager.MGameData.MPlayerInfo.diamond >= prices[3])
                {
                    OnPurchaseConfirm();
                }
                #endregion
                break;
            case 5:
                #region 人工智能
                if (GameManager.MGameData.MPlayerInfo.diamond >= prices[4])
                {
                    OnPurchaseConfirm();
                }
                #endregion
                break;
            case 6:
                #region 60钻石充值
                // Ids 6–10 call the current Android activity's Pay method with "0" to "4" in
                // order. No diamonds are added here; OnPurchaseConfirm credits them when it is
                // later called with that id.
                using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                    javaObject.Call("Pay", "0");
                }
                DataRecorder.Begin("付费");
                #endregion
                break;
            case 7:
                #region 150钻石充值
                using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                    javaObject.Call("Pay", "1");
                }
                DataRecorder.Begin("付费");
                #endregion
                break;
            case 8:
                #region 500钻石充值
                using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                    javaObject.Call("Pay", "2");
                }
                DataRecorder.Begin("付费");
                #endregion
                break;
            case 9:
                #region 5000钻石充值
                using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                    javaObject.Call("Pay", "3");
                }
                DataRecorder.Begin("付费");
                #endregion
                break;
            case 10:
                #region 15000钻石充值
                using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                    javaObject.Call("Pay", "4");
                }
                DataRecorder.Begin("付费");
                #endregion
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 购买回调
    /// </summary>
    public void OnPurchaseConfirm()
    {
        // The cooldown starts here, so a payment confirmation also blocks store clicks for 0.5
        // seconds.
        cdTime = Time.time;
        switch (purchaseId)
        {
            case 1:
                #region 落地生财
                MonoSingleton<GameListener>.ShareInstance.SubDiamond(100);
                // Spawns 20 coins, each worth one twentieth of getCoinNum. Because getCoinNum is a
                // multiple of 5000, the split is exact: 15000 becomes 20 coins of 750.
                for (int i = 0; i < 20; i++)
                {
                    GameObject mCoin = GameObjectPool.ShareInstance.Create(Pool_Type_Enum.E_Coin3DObj);
                    mCoin.transform.position = new Vector3(-0.002f, -5.686f, 12.92f);
                    mCoin.GetComponent<CoinCtrl>().Init(getCoinNum / 20);
                    MonoSingleton<GameLogin3D>.ShareInstance.AddCoin(mCoin);
                }
                DataRecorder.Purchase("落地生财", 1, 100);
                #endregion
                break;
            case 2:
                #region 时间刺客
                MonoSingleton<GameListener>.ShareInstance.SubDiamond(100);
                List<DyLeaderSkill> mDataList = MonoSingleton<DBManager>.ShareInstance.MDyLeaderSkillDB.GetObjects();
                // The list is scanned from index 1, so the first entry is never touched.
                for (int i = 1; i < mDataList.Count; i++)
                {
                    if (!String.IsNullOrEmpty(mDataList[i].usetime))
                    {
                        StLeaderSkill stLeaderSkillData = MonoSingleton<DBManager>.ShareInstance.MStLeaderSkillDB.GetObjectByID(mDataList[i].id);
                        int pastTime = (int)(System.DateTime.Now.Subtract(Convert.ToDateTime(mDataList[i].usetime))).TotalSeconds;
                        // A usetime is cleared when the elapsed time minus lefttime is still below
                        // cd. For example, with cd 600 and lefttime 60, a skill used 300 seconds
                        // ago gives 240 and is reset. Skills already past that point are left
                        // alone.
                        if (pastTime - (int)stLeaderSkillData.lefttime < (int)stLeaderSkillData.cd)
                        {
                            mDataList[i].usetime = String.Empty;
                            MonoSingleton<DBManager>.ShareInstance.MDyLeaderSkillDB.Update(mDataList[i]);
                        }
                    }
                }
                MainGameUIManager.ShareInstance.UpdateLeaderSkillCD();
                DataRecorder.Purchase("时间刺客", 1, 100);
                #endregion
                break;
            case 3:
                #region 双倍伤害
                MonoSingleton<GameListener>.ShareInstance.SubDiamond(100);
                MonoSingleton<BoardData>.ShareInstance.buffs.StoreAttackValue = 2;
                MonoSingleton<GameInput>.ShareInstance.UpdateSkillData();
                MainGameUIManager.ShareInstance.panels[0].GetComponent<LeaderUIManager>().UpdateDpsSelf();
                // The purchase time is written with DateTime.ToString and read back by
                // Convert.ToDateTime in InitPurchaseTimer, so both use the current culture's date
                // format.
                dyPurchase1.purchasetime = System.DateTime.Now.ToString();
                MonoSingleton<DBManager>.ShareInstance.MDyPurchaseDB.Update(dyPurchase1);
                startTime1 = Time.time;
                // Buying again while the buff is active restarts a full 7200-second window; it is
                // not added to the time already remaining.
                seconds1 = 7200;
                purchaseState1 = Purchase_State.Using;

                MainGameUIManager.ShareInstance.seconds1 = 7200;
                MainGameUIManager.ShareInstance.startTime1 = Time.time;
                MainGameUIManager.ShareInstance.purchaseState1 = Purchase_State.Using;
                DataRecorder.Purchase("双倍伤害", 1, 100);
                #endregion
                break;
            case 4:
                #region 世界末日
                // The drop checks read gateLevel before it is advanced, so the weapon and material
                // drops belong to the level being skipped.
                MonoSingleton<GameListener>.ShareInstance.SubDiamond(50);

                // 每5的倍数关卡掉落装备，和材料
                if (GameManager.MGameData.MPlayerInfo.gateLevel % 5 == 0)
                {
                    if (GameManager.MGameData.MPlayerInfo.gateLevel >= Tags.DropWeaponLevel)
                    {
                        MonoSingleton<GameLogin3D>.ShareInstance.DropWeapon(new Vector3(0, -5.686f, 12.616f));
                    }

                    // 材料从5开始出现
                    if (GameManager.MGameData.MPlayerInfo.gateLevel >= 5)
                    {
                        MonoSingleton<GameLogin3D>.ShareInstance.DropMaterial(new Vector3(0, -5.686f, 12.616f));
                    }
                }

                // The level moves up by one before the coins are valued, so the values come from
                // the BoardData coin fields at this point in the step.
                GameManager.MGameData.UpdateGateLevel(GameManager.MGameData.MPlayerInfo.gateLevel + 1);
                float coinPlus = MonoSingleton<GameInput>.ShareInstance._pickupCoinValue + 1;
                // With integer bounds, Random.Range gives 0–99, so the tenfold bonus happens with
                // a chance of _coin10Lv percent. For example, a value of 15 means prop 0–14, which
                // is 15%.
                float prop = UnityEngine.Random.Range(0, 100);
                if (prop < MonoSingleton<GameInput>.ShareInstance._coin10Lv)
                {
                    coinPlus *= 10;
                }
                // One coin per enemy not yet created in this wave, plus one. With _oneBoCount 10
                // and 4 created, that is 7 coins.
                for (int i = 0; i < (MonoSingleton<BoardData>.ShareInstance._oneBoCount - MonoSingleton<BoardData>.ShareInstance._haveCreateEnemyCount + 1); i++)
                {
                    Debug.Log(MonoSingleton<BoardData>.ShareInstance._tempZombieCoin.ToString());
                    // The multiplication is done in BigNumber and truncated back to an integer
                    // BigInteger, so a fractional part of the value is dropped.
                    var coinValue = new BigInteger((new BigNumber(MonoSingleton<BoardData>.ShareInstance._tempZombieCoin.ToString()) * new BigNumber(coinPlus.ToString())).ToIntString(), 10);
                    GameObject mCoin = GameObjectPool.ShareInstance.Create(Pool_Type_Enum.E_Coin3DObj);
                    mCoin.transform.position = new Vector3(-0.002f, -5.686f, 12.92f);
                    mCoin.GetComponent<CoinCtrl>().Init(coinValue);
                    MonoSingleton<GameLogin3D>.ShareInstance.AddCoin(mCoin);
                }

                // An extra coin is always paid at the boss value, whether or not a boss is
                // currently on the board.
                var bossCoinValue = new BigInteger((new BigNumber(MonoSingleton<BoardData>.ShareInstance._tempBossCoin.ToString()) * new BigNumber(coinPlus.ToString())).ToIntString(), 10);
                GameObject mBossCoin = GameObjectPool.ShareInstance.Create(Pool_Type_Enum.E_Coin3DObj);
                mBossCoin.transform.position = new Vector3(-0.002f, -5.686f, 12.92f);
                mBossCoin.GetComponent<CoinCtrl>().Init(bossCoinValue);
                MonoSingleton<GameLogin3D>.ShareInstance.AddCoin(mBossCoin);
                // The state is reset before the enemies are cleared and InitZombieFirst respawns
                // them.
                MonoSingleton<GameLogin3D>.ShareInstance._state = Logic_State_Enum.E_Init;
                // A live boss is destroyed and nulled. Otherwise every zombie is destroyed, and
                // the list is then cleared so that no destroyed zombie stays referenced.
                if (MonoSingleton<BoardData>.ShareInstance._zBoss != null)
                {
                    MonoSingleton<BoardData>.ShareInstance._zBoss.DestorySelfQuick();
                    MonoSingleton<BoardData>.ShareInstance._zBoss = null;
                }
                else
                {
                    for (int i = 0; i < MonoSingleton<BoardData>.ShareInstance.Zombies.Count; i++)
                    {
                        MonoSingleton<BoardData>.ShareInstance.Zombies[i].DestorySelfQuick();
                    }
                    MonoSingleton<BoardData>.ShareInstance.Zombies.Clear();
                }
                MonoSingleton<GameLogin3D>.ShareInstance.InitZombieFirst();
                MainGameTitleManager.ShareInstance.UpdateUISelf();
                MainGameTitleManager.ShareInstance.ResetKillCount();
                DataRecorder.Purchase("世界末日", 1, 50);
                #endregion
                break;
            case 5:
                #region 人工智能
                MonoSingleton<GameListener>.ShareInstance.SubDiamond(80);
                // Mirrors item 3 for the auto-attack buff at 80 diamonds. UpdateAutoClick then
                // lets MainGameUIManager pick up the new speed.
                MonoSingleton<BoardData>.ShareInstance.buffs.AutoAttackSpeed = 3;
                dyPurchase2.purchasetime = System.DateTime.Now.ToString();
                MonoSingleton<DBManager>.ShareInstance.MDyPurchaseDB.Update(dyPurchase2);
                startTime2 = Time.time;
                seconds2 = 7200;
                purchaseState2 = Purchase_State.Using;

                MainGameUIManager.ShareInstance.seconds2 = 7200;
                MainGameUIManager.ShareInstance.startTime2 = Time.time;
                MainGameUIManager.ShareInstance.purchaseState2 = Purchase_State.Using;
                MainGameUIManager.ShareInstance.UpdateAutoClick();
                DataRecorder.Purchase("人工智能", 1, 80);
                #endregion
                break;
            case 6:
                #region C60钻石充值
                InfoPopupPanelCtrl.CreateSelf("提示", "60钻石充值成功");
                DataRecorder.ChargeSuccess();
                // Recharge ids 6–10 reach this point only through the payment flow Buy starts.
                // Each records the charge and adds its diamond amount.
                MonoSingleton<GameListener>.ShareInstance.AddDiamond(60);
                #endregion
                break;
            case 7:
                #region C150钻石充值
                InfoPopupPanelCtrl.CreateSelf("提示", "150钻石充值成功");
                DataRecorder.ChargeSuccess();
                MonoSingleton<GameListener>.ShareInstance.AddDiamond(150);
                #endregion
                break;
            case 8:
                #region C500钻石充值
                InfoPopupPanelCtrl.CreateSelf("提示", "500钻石充值成功");
                DataRecorder.ChargeSuccess();
                MonoSingleton<GameListener>.ShareInstance.AddDiamond(500);
                #endregion
                break;
            case 9:
                #region C5000钻石充值
                InfoPopupPanelCtrl.CreateSelf("提示", "5000钻石充值成功");
                DataRecorder.ChargeSuccess();
                MonoSingleton<GameListener>.ShareInstance.AddDiamond(5000);
                #endregion
                break;
            case 10:
                #region C15000钻石充值
                DataRecorder.ChargeSuccess();
                MonoSingleton<GameListener>.ShareInstance.AddDiamond(15000);
                #endregion
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 切换时修改界面显示位置，都是钻石界面
    /// </summary>
    public void ScrollViewOffset()
    {
        // Sets the serialized _panel's position and clip offset together to fixed values.
        _panel.transform.localPosition = new Vector3(0, 372, 0);
        _panel.clipOffset = new Vector2(0, -775);
    }
    /// <summary>
    /// 设置scrollview剪切区大小
    /// </summary>
    public void UpdateUIPanelClipSize(bool full)
    {
        if (full)
        {
            // The current y position is subtracted so the clip region stays put relative to the
            // panel's scroll position. At y = 100, the offset becomes −820 for the full height of
            // 1317, or −410 for the short height of 495.
            panel.clipOffset = new Vector2(0, -720 - panel.transform.localPosition.y);
            panel.baseClipRegion = new Vector4(0, 0, 1085, 1317);
        }
        else
        {
            panel.clipOffset = new Vector2(0, -310 - panel.transform.localPosition.y);
            panel.baseClipRegion = new Vector4(0, 0, 1085, 495);
        }
    }
    /// <summary>
    /// 禁用左右滑动
    /// </summary>
    public void DisableSpring()
    {
        // Delegates to the UIScrollView on the panel found in InitUI.
        panel.GetComponent<UIScrollView>().DisableSpring();
    }
}

/*
 * Runs the top bar of the main game screen: the coin label, a strip of three level slots, the boss
 * HP bar and countdown, the kill-wave counter, reminder badges and the buttons that open other
 * panels. ShowMainGameTitle opens the panel through UIManager and calls InitUI. InitUI caches the
 * widgets and calls InitUISelf, which creates the three level slots and subscribes to the
 * currency, gate-level and HP messages; OnRelease removes those listeners. OnUpdate runs every
 * frame: it counts down the boss time held on GameLogin3D and picks what the top-right area shows
 * through ShowTopRight. PKClick starts a chain of up to three HTTP requests whose responses all
 * return to HttpAction, told apart by handler ids 1, 2 and 3; the chain ends by opening the PK
 * panel.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainGameTitleManager : BaseUI
{
    /// <summary>
    /// Cooldown in seconds for ClickSaveData. A click sets it to 5 and OnUpdate counts it down, so
    /// further clicks do nothing until it falls to zero or below.
    /// </summary>
    float _clickSaveDatTime = 0;

    /// <summary>
    /// Assigned in InitUI, so ShareInstance returns null until the panel has been shown through
    /// ShowMainGameTitle.
    /// </summary>
    private static MainGameTitleManager _instance;

    UILabel _labelGold;

    /// <summary>
    /// Parent transform for every TopObj instance made by InitUISelf and MessageGateChange.
    /// </summary>
    GameObject _levelObj;

    /// <summary>
    /// The three slots hold the previous, current and next gate level; MessageGateChange shifts
    /// them one place left and creates a new next slot.
    /// </summary>
    TopObjManager _lastObj;
    TopObjManager _nowObj;
    TopObjManager _nextObj;

    //BOSS

    UISprite _hpSprite;

    UILabel _hpLabel;

    UISprite _hpLv;

    UISprite _bossTime;

    UIButton _btnBossDa;

    UIButton _btnBossCetui;

    public GameObject _objWave;

    UILabel _timeLabel;

    UILabel _labelWave;

    GameObject _objTimeShow;

    public static MainGameTitleManager ShareInstance
    {
        get
        {
            return _instance;
        }
    }

    TweenScale coinAnimation;
    TweenScale waveAnimation;

    /// <summary>
    /// Kills in the current wave. AddKillOne clamps it to _oneBoCount, and OnUpdate compares it
    /// with _oneBoCount to decide whether the boss button appears.
    /// </summary>
    int _current=0;

    /// <summary>
    /// Last mode applied by ShowTopRight. It starts at -999, a value outside the -1 to 2 used in
    /// this class, so the first call from InitUISelf always takes effect.
    /// </summary>
    int _type = -999;

    //--------------------------------------------

    public static GameObject ShowMainGameTitle()
    {
        // The panel is opened first and its component looked up afterwards; UIState is set before
        // InitUI caches the widgets.
        Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_MainGameTitle, false);
        MainGameTitleManager mainGameTitleManager = Singleton<UIManager>.ShareInstance.GetGameObjectByUIType<MainGameTitleManager>(UIDefine.UI_Type_Enum.E_MainGameTitle);
        mainGameTitleManager.gameObject.name = "MainGameTitle";
        mainGameTitleManager.UIState = UIDefine.UI_State_Enum.E_Ready;
        mainGameTitleManager.InitUI();
        return mainGameTitleManager.gameObject;
    }

    void InitUI()
    {
        _instance = this;
        // Widgets are looked up by name through the BaseUI indexer, and each entry's target is the
        // object that carries the component.
        _hpSprite = this["hpSprite"].target.gameObject.GetComponent<UISprite>();
        _hpLabel = this["hpLabel"].target.gameObject.GetComponent<UILabel>();
        _hpLv = this["hpLv"].target.gameObject.GetComponent<UISprite>();
        _bossTime = this["bossTime"].target.gameObject.GetComponent<UISprite>();
        _labelGold = this["labelGold"].target.gameObject.GetComponent<UILabel>();
        _btnBossDa = this["btnBoss"].target.gameObject.GetComponent<UIButton>();
        _btnBossCetui = this["btnCetui"].target.gameObject.GetComponent<UIButton>();
        _timeLabel = this["timeLabel"].target.gameObject.GetComponent<UILabel>();
        _objWave= this["objWave"].target.gameObject;
        _labelWave= this["labelWave"].target.gameObject.GetComponent<UILabel>();
        _objTimeShow=this["objTimeShow"].target.gameObject;
       
        // The coin count is turned into a string with ".0" appended before a BigNumber is built
        // from it, e.g. coin 1500 becomes "1500.0". The formatted value is prefixed with the
        // literal "coinspace".
        _labelGold.text = "coinspace"+new BigNumber(GameManager.MGameData.MPlayerInfo.coin.ToString() + ".0").ToHeString();
        _levelObj = this["level"].target.gameObject;

        coinAnimation= this["labelGold"].target.GetComponent<TweenScale>();
        waveAnimation = this["wave"].target.GetComponent<TweenScale>();
        InitUISelf();
        // The wave counter resumes from the saved minutiaLevel and is shown as, for example,
        // "3/10" when _oneBoCount is 10.
        _current = GameManager.MGameData.MPlayerInfo.minutiaLevel;
        _labelWave.text = _current.ToString() + "/" + MonoSingleton<BoardData>.ShareInstance._oneBoCount.ToString();
    }

    /// <summary>
    /// 当关卡变化的时候需要执行的方法
    /// </summary>
    public void InitUISelf()
    {
        // The three slots show index-1, index and index+1. At gate 1 the previous slot would show
        // 0, so it is hidden together with the markers p1 to p3.
        int index = GameManager.MGameData.MPlayerInfo.gateLevel;
        // Each call creates three new TopObj instances. The previous and next slots are scaled to
        // 0.8 and the current one to 1.
        _lastObj = (Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("UI/MainGame/TopObj", Vector3.zero) as GameObject).GetComponent<TopObjManager>();
        _lastObj.transform.parent = _levelObj.transform;
        _lastObj.transform.position = this["obj1"].target.gameObject.transform.position;
        _lastObj.transform.localScale = Vector3.one * 0.8f;

        _nowObj = (Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("UI/MainGame/TopObj", Vector3.zero) as GameObject).GetComponent<TopObjManager>();
        _nowObj.transform.parent = _levelObj.transform;
        _nowObj.transform.position = this["obj2"].target.gameObject.transform.position;
        _nowObj.transform.localScale = Vector3.one;

        _nextObj = (Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("UI/MainGame/TopObj", Vector3.zero) as GameObject).GetComponent<TopObjManager>();
        _nextObj.transform.parent = _levelObj.transform;
        _nextObj.transform.position = this["obj3"].target.gameObject.transform.position;
        _nextObj.transform.localScale = Vector3.one * 0.8f;

        _lastObj.SetLevelValue(index - 1);
        _nowObj.SetLevelValue(index);
        _nextObj.SetLevelValue(index + 1);

        if (index - 1 == 0)
        {
            _lastObj.gameObject.SetActive(false);
            this["p1"].target.gameObject.SetActive(false);
            this["p2"].target.gameObject.SetActive(false);
            this["p3"].target.gameObject.SetActive(false);
        }
        else
        {
            _lastObj.gameObject.SetActive(true);
            this["p1"].target.gameObject.SetActive(true);
            this["p2"].target.gameObject.SetActive(true);
            this["p3"].target.gameObject.SetActive(true);
        }
        UpdateSkillTreeUIReminder();
        UpdateAchievementUIReminder();

        //状态改变
        Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_Currency_Change.ToString(), MessageCurrencyChange);
        Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_GateLevel_Change.ToString(), MessageGateChange);
        Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), MessageHpChange);

        // Mode -1 hides the wave object and both boss buttons until OnUpdate chooses a mode.
        ShowTopRight(-1);
    }



    /// <summary>
    /// 当boss到达一定时候的时候需要执行的方法
    /// </summary>
    public void UpdateUISelf()
    {
        // Uses the same labelling and gate-1 rule as InitUISelf, but reuses the existing slots and
        // neither creates objects nor subscribes to messages.
        int index = GameManager.MGameData.MPlayerInfo.gateLevel;
        _lastObj.SetLevelValue(index - 1);
        _nowObj.SetLevelValue(index);
        _nextObj.SetLevelValue(index + 1);
        if (index - 1 == 0)
        {
            _lastObj.gameObject.SetActive(false);
            this["p1"].target.gameObject.SetActive(false);
            this["p2"].target.gameObject.SetActive(false);
            this["p3"].target.gameObject.SetActive(false);
        }
        else
        {
            _lastObj.gameObject.SetActive(true);
            this["p1"].target.gameObject.SetActive(true);
            this["p2"].target.gameObject.SetActive(true);
            this["p3"].target.gameObject.SetActive(true);
        }
    }


    public void UpdateHpTitle(string name)
    {
        // Skipped while MainGameUIManager.isPrestige is set, so the HP title keeps its old text.
        if (MainGameUIManager.isPrestige)
        {
            return;
        }
        this["hptitle"].Set(name);
            
    }
    //--------------------------------------------------

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

    protected override void OnRelease()
    {
        base.OnRelease();

        // Removes the listeners so that messages no longer reach this panel once it is released.
        Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_Currency_Change.ToString(), MessageCurrencyChange);
        Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_GateLevel_Change.ToString(), MessageGateChange);
        Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), MessageHpChange);
    }
    //-------------------------------------------------------

    void MessageCurrencyChange(MessageInfo mess)
    {
        //change label text
       
        BigNumber b1 = new BigNumber(GameManager.MGameData.MPlayerInfo.coin.ToString()+".0");
        // The coin total is read from player data, not from the message. For example, coin 42 is
        // parsed from "42.0".
        _labelGold.text = "coinspace" + b1.ToHeString();
    }
    //-------------------------------------------------------------


    public void AchievementClick()
    {
        //打开成就界面
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_AchievementUIPanel, false);
        // Opening achievements moves the guide on only while GuideIndex is 7 or less.
        if (GuideManager.ShareInstance.GuideIndex <= 7)
        {
            GuideManager.ShareInstance.GuideEightNext();
        }
    }

    public void SkillTreeClick()
    {
        //打开技能树界面
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_SkillTreeUIPanel, false);
        if (GuideManager.ShareInstance.GuideIndex <= 12)
        {
            GuideManager.ShareInstance.GuideTwelveNext();
        }
    }

    public void PKClick()
    {

        // Entering the arena before guide step 14 saves the index as 14 and ends that guide before
        // any request is sent.
        if (GuideManager.ShareInstance.GuideIndex <= 13)
        {
            GuideManager.ShareInstance.SaveGuideIndex(14);//此时进入竞技场
            GuideManager.ShareInstance.GuideThriEnd();
        }

        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        // With userId 0 the click only plays the sound and sends nothing.
        if (Tags.MHttpPlayer.userId != 0)
        {
            // The mask stays up until HttpAction finishes or fails, or until the timeout or error
            // handler hides it.
            SingleMaskManager.ShareInstance.Show();
            // Ids of 3000 or more send a request built by CreateSimpleHttpPlayer and tagged with
            // the user id. Lower nonzero ids send a register request built from name and password,
            // with id 0. Both use handler id 1, so both continue the same chain in HttpAction.
            if (Tags.MHttpPlayer.userId >= 3000)
            {
                //下载账户老化数据，竞技场数据，奖品领取信息
                Dictionary<string, string> dic = MonoSingleton<GameLogin3D>.ShareInstance.CreateSimpleHttpPlayer();
                HttpEvent httpEvent = new
                                        HttpEvent(URLCreate.LoginUrl, dic, Http_Send_Enum.E_Post,
                                        HttpAction, HttpTimeOutAction, HttpErrorAction, Tags.MHttpPlayer.userId, 1);
                MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(httpEvent);
            }
            else
            {
                //查看账户是否存在

                SingleMaskManager.ShareInstance.Show();
                //如果不存在，则注册，否则登录
                Dictionary<string, string> dic = MonoSingleton<GameLogin3D>.ShareInstance.CreateRegisterHttpPlayer(Tags.MHttpPlayer.name, Tags.MHttpPlayer.password);
                HttpEvent httpEvent = new
                                        HttpEvent(URLCreate.LoginUrl, dic, Http_Send_Enum.E_Post,
                                        HttpAction, HttpTimeOutAction, HttpErrorAction, 0, 1);
                MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(httpEvent);
            }

        }
    }

    /// <summary>
    /// Callback chain: handler 1 handles the login response, updates the stored player and asks for
    /// rank data as handler 2. Handler 2 stores the rank and asks for rewards as handler 3. Handler
    /// 3 fills the rewards and opens the PK panel. A code other than "200" in steps 1 or 2 only
    /// hides the mask.
    /// </summary>
    private void HttpAction(int handlerId, string str)
    {
        if (handlerId == 1)
        {
            // The response is read as a JSON object with "code" and "dataList"; steps 1 and 2 use
            // only the first element of dataList.
            Dictionary<string, object> obj = Json.Deserialize(str) as Dictionary<string, object>;
            string code = obj["code"].ToString();
            if (code.Equals("200"))
            {
                List<object> ol = obj["dataList"] as List<object>;
                Dictionary<string, object> to = ol[0] as Dictionary<string, object>;
                // Server values are merged into the first stored HttpPlayer through CoverOther,
                // keeping the loginName of the current Tags player. The record is then re-read by
                // userId, so Tags.MHttpPlayer holds the stored copy.
                HttpPlayer oldplayer = MonoSingleton<DBManager>.ShareInstance.MHttpPlayerDB.GetFirst();

                HttpPlayer newplayer = JsonTools.ConvertJsonHttpPlayerLogin(to);
                oldplayer.CoverOther(newplayer);
                oldplayer.loginName = Tags.MHttpPlayer.loginName;
                MonoSingleton<DBManager>.ShareInstance.MHttpPlayerDB.Update(oldplayer);

                HttpPlayer _newplayer = MonoSingleton<DBManager>.ShareInstance.MHttpPlayerDB.GetHttpPlayer(oldplayer.userId);
                Tags.MHttpPlayer = _newplayer;
                // The server-side name is copied into the save data and written to the database.
                GameManager.MGameData.MPlayerInfo.username = Tags.MHttpPlayer.name;
                MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);



                Dictionary<string, string> dicR = new
                    Dictionary<string, string>();


                // The rank request is a GET with no parameters, tagged as handler 2.
                HttpEvent httpEventR = new
                                        HttpEvent(URLCreate.GetRankUrl, dicR, Http_Send_Enum.E_Get,
                                        HttpAction, HttpTimeOutAction, HttpErrorAction, Tags.MHttpPlayer.userId, 2);
                MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(httpEventR);
            }
            else
            {
                //登录失败
                SingleMaskManager.ShareInstance.Hide();
            }
        }
        else if (handlerId == 2)
        {
            Dictionary<string, object> obj = Json.Deserialize(str) as Dictionary<string, object>;
            string code = obj["code"].ToString();
            if (code.Equals("200"))
            {
                List<object> ol = obj["dataList"] as List<object>;
                Dictionary<string, object> to = ol[0] as Dictionary<string, object>;
                Tags.MRankPlayer = JsonTools.ConvertJsonHttpRankPlayer(to);
                Tags.MRankPlayer.SaveDB();
                // The rank fields are copied onto the HttpPlayer and saved, so the player record
                // and MRankPlayer agree.
                Tags.MHttpPlayer.rankLv = Tags.MRankPlayer.rankLv;
                Tags.MHttpPlayer.srankLv = Tags.MRankPlayer.srankLv;
                Tags.MHttpPlayer.point = Tags.MRankPlayer.point;
                MonoSingleton<DBManager>.ShareInstance.MHttpPlayerDB.Update(Tags.MHttpPlayer);

                Dictionary<string, string> dicR = new
                    Dictionary<string, string>();

                // The reward request is a POST with no parameters, tagged as handler 3.
                HttpEvent httpEventR = new
                                        HttpEvent(URLCreate.Reward, dicR, Http_Send_Enum.E_Post,
                                        HttpAction, HttpTimeOutAction, HttpErrorAction, Tags.MHttpPlayer.userId, 3);
                MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(httpEventR);
          
            }
            else
            {
                //登录失败
                SingleMaskManager.ShareInstance.Hide();
            }
        }
        else if(handlerId==3)
        {
            // Cleared before parsing, so each fetch replaces the list, and a failed code leaves it
            // empty.
            Tags._rewards.Clear();
            Dictionary<string, object> obj = Json.Deserialize(str) as Dictionary<string, object>;
            string code = obj["code"].ToString();
            if (code.Equals("200"))
            {
                List<object> ol = obj["dataList"] as List<object>;
                for (int i = 0; i < ol.Count; i++)
                {
                    Dictionary<string, object> to = ol[i] as Dictionary<string, object>;
                    HttpReward model = JsonTools.ConvertJsonHttpReward(to);
                    // The entry whose valueName is "date" is copied field by field into Tags._data
                    // instead of being listed; all other entries go into Tags._rewards in server
                    // order.
                    if (model.valueName.Equals("date"))
                    {
                        Tags._data.id = model.id;
                        Tags._data.valueName = model.valueName;
                        Tags._data.displayRef = model.displayRef;
                        Tags._data.dispOrder = model.dispOrder;
                        Tags._data.enumId = model.enumId;
                    }
                    else
                    {
                        Tags._rewards.Add(model);
                    }
                }
                PKUIPanelManager.ShowPKUIPanel();
                SingleMaskManager.ShareInstance.Hide();
            }
            else
            {
                //错误

                PKUIPanelManager.ShowPKUIPanel();
                // The PK panel still opens when the code is not "200", with an empty reward list.
                SingleMaskManager.ShareInstance.Hide();
            }
        }
    }

    /// <summary>
    /// Timeout and error only log and hide the mask; the chain stops there and the PK panel is not
    /// opened.
    /// </summary>
    private void HttpTimeOutAction(int handlerId)
    {
        DebugEx.Log("网络超时!");
        SingleMaskManager.ShareInstance.Hide();
    }

    private void HttpErrorAction(int handlerId)
    {
        DebugEx.Log("网络错误!");
        SingleMaskManager.ShareInstance.Hide();
    }
    //----------------------------------------------------------
    protected override void OnUpdate(float at)
    {
        base.OnUpdate(at);
        if (_clickSaveDatTime > 0)
        {
            _clickSaveDatTime -= at;
        }
        // The pk button follows gateLevel compared with Tags._pkGuide. The activeSelf checks make
        // the toggle, and the GuideT call when GuideIndex is 13 or less, happen only when the
        // state changes.
        if (GameManager.MGameData.MPlayerInfo.gateLevel >= Tags._pkGuide && !this["pk"].target.gameObject.activeSelf)
        {
            this["pk"].target.gameObject.SetActive(true);
            if (GuideManager.ShareInstance.GuideIndex <= 13)
            {
                GuideManager.ShareInstance.GuideT();
            }
        }
        else if (GameManager.MGameData.MPlayerInfo.gateLevel < Tags._pkGuide && this["pk"].target.gameObject.activeSelf)
        {
            this["pk"].target.gameObject.SetActive(false);
        }


        // Because the index is moved from 16 to 17, this guide step fires only once, the first
        // time gate 80 is reached at that step.
        if (GameManager.MGameData.MPlayerInfo.gateLevel >= 80 &&GuideManager.ShareInstance.GuideIndex==16)
        {
            GuideManager.ShareInstance.SaveGuideIndex(17);
            GuideManager.ShareInstance.GuideShowNext();
        }

        //时间处理
        if (MonoSingleton<GameLogin3D>.ShareInstance._state == Logic_State_Enum.E_Boss)
        {
            // During a boss the frame time is taken off _tempBossTime, which is clamped at 0. For
            // example, 7.5 left of 30 gives a fill of 0.25 and the label "7.50". At 0,
            // DuressOverBoss is called.
            MonoSingleton<GameLogin3D>.ShareInstance._tempBossTime -= at;
            if (MonoSingleton<GameLogin3D>.ShareInstance._tempBossTime < 0)
            {
                MonoSingleton<GameLogin3D>.ShareInstance._tempBossTime = 0;
            }
            float a1 = MonoSingleton<GameLogin3D>.ShareInstance._tempBossTime / MonoSingleton<GameLogin3D>.ShareInstance._bossTime;
            _timeLabel.text = MonoSingleton<GameLogin3D>.ShareInstance._tempBossTime.ToString("f2");
            _bossTime.fillAmount = a1;
            if (MonoSingleton<GameLogin3D>.ShareInstance._tempBossTime <= 0)
            {
                MonoSingleton<GameLogin3D>.ShareInstance.DuressOverBoss();
            }

            // Mode 2 shows the Cetui button. Repeated calls each frame return early because _type
            // already matches.
            ShowTopRight(2);
            _objTimeShow.SetActive(true);

        }
        else
        {
            int gateLevel = GameManager.MGameData.MPlayerInfo.gateLevel;
            // Outside a boss, the boss button (mode 1) appears only when the wave counter is full
            // and gateLevel is a multiple of 5, e.g. gate 10 with 10/10 kills. Gate 11 with 10/10
            // kills shows the wave counter (mode 0).
            if (_current >= MonoSingleton<BoardData>.ShareInstance._oneBoCount && gateLevel % 5 == 0)
            {
                ShowTopRight(1);
            }
            else
            {
                ShowTopRight(0);
            }
            


            // The countdown is reset to the full _bossTime every frame, so the next boss starts
            // with a full bar.
            MonoSingleton<GameLogin3D>.ShareInstance._tempBossTime = MonoSingleton<GameLogin3D>.ShareInstance._bossTime;
            _bossTime.fillAmount = 1f;
            _timeLabel.text = MonoSingleton<GameLogin3D>.ShareInstance._bossTime.ToString("f2");
            _objTimeShow.SetActive(false);
        }
    }

    /// <summary>
    /// Slide animation: the old previous slot moves obj1 to obj0, the current slot moves obj2 to
    /// obj1 and becomes previous, and the next slot moves obj3 to obj2 and becomes current. A new
    /// instance moves obj4 to obj3 and becomes next.
    /// </summary>
    void MessageGateChange(MessageInfo mess)
    {
        int index = GameManager.MGameData.MPlayerInfo.gateLevel;//true gate
        //first
        _lastObj.Move1To0(this["obj1"].target.transform.localPosition, this["obj0"].target.transform.localPosition);
        _lastObj = _nowObj;
        _lastObj.Move2To1(this["obj2"].target.transform.localPosition, this["obj1"].target.transform.localPosition);
        _nowObj = _nextObj;
        _nowObj.Move3To2(this["obj3"].target.transform.localPosition, this["obj2"].target.transform.localPosition);
        _nextObj = (Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("UI/MainGame/TopObj", Vector3.zero) as GameObject).GetComponent<TopObjManager>();
        _nextObj.transform.parent = _levelObj.transform;
        _nextObj.Move4To3(this["obj4"].target.transform.localPosition, this["obj3"].target.transform.localPosition);

        // Only the new slot gets a level value; the moved slots keep the values they already show.
        _nextObj.SetLevelValue(index + 1);

        // The markers are shown, because after a shift there is always a previous slot.
        this["p1"].target.gameObject.SetActive(true);
        this["p2"].target.gameObject.SetActive(true);
        this["p3"].target.gameObject.SetActive(true);
    }

    public void ClickBossDa()
    {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        // Starts the boss fight. ClickBossCe ends it through DuressOverBoss, the same call the
        // countdown makes when it reaches zero.
        MonoSingleton<GameLogin3D>.ShareInstance.DuressStartBoss();
    }

    public void ClickBossCe()
    {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        MonoSingleton<GameLogin3D>.ShareInstance.DuressOverBoss();
    }

    void MessageHpChange(MessageInfo mess)
    {
        // Guards against HP messages that arrive before InitUI has cached the widgets.
        if (_hpSprite == null)
        {
            return;
        }
        // The ratio is computed with BigNumber and parsed back as a float. For example, 250 of
        // 1000 gives 0.25, a bar width of 137 (550 × 0.25 = 137.5, truncated) and a marker at x
        // 137.5.
        BigNumber b1 = new BigNumber(MonoSingleton<BoardData>.ShareInstance._curHp.ToString() + ".0") / new BigNumber(MonoSingleton<BoardData>.ShareInstance._maxHp.ToString() + ".0");
        float hpRatio = float.Parse(b1.ToString());
        _hpSprite.width = (int)(550f * hpRatio);
        // The HP label is built without the ".0" suffix used for the ratio.
        _hpLabel.text = new BigNumber(MonoSingleton<BoardData>.ShareInstance._curHp.ToString()).ToHeString();

        _hpLv.transform.localPosition = new Vector3(550f * hpRatio, 0, 0);
    }


    void DestoryTop()
    {
    }

    /// <summary>
    /// Modes: -1 hides everything, 0 shows only the wave object, 1 only the Da button, 2 only the
    /// Cetui button. Any other value is stored in _type but changes no widget.
    /// </summary>
    public void ShowTopRight(int type)
    {
        //对右上角显示进行改变
        if (_type == type)
        {
            return;
        }
        _type = type;
        if (_type == -1)
        {
            _objWave.SetActive(false);
            _btnBossCetui.gameObject.SetActive(false);
            _btnBossDa.gameObject.SetActive(false);
        }
        if (_type == 0)
        {
            _objWave.SetActive(true);
            _btnBossCetui.gameObject.SetActive(false);
            _btnBossDa.gameObject.SetActive(false);
        }
        if (_type == 1)
        {
            _objWave.SetActive(false);
            _btnBossCetui.gameObject.SetActive(false);
            _btnBossDa.gameObject.SetActive(true);
        }
        if (type == 2)
        {
            _objWave.SetActive(false);
            _btnBossCetui.gameObject.SetActive(true);
            _btnBossDa.gameObject.SetActive(false);
        }
    }

    //--------------------------------------------------------
    public void UpdateGuideInfo(int index)
    {
        // gametutorial holds the last index applied; an index not above it hides the root and
        // returns. For example, with gametutorial 2, index 3 shows the case 3 text and saves 3,
        // and a later call with 3 hides the root.
        if (GameManager.MGameData.MPlayerInfo.gametutorial >= index)
        {
            this["guideinforoot"].target.gameObject.SetActive(false);
            return;
        }
        
        string infoString = string.Empty;
        switch (index)
        {
            case 1:
                infoString = "开放主角、英雄、成就和日常任务系统";
                break;
            case 2:
                infoString = "通过5层解锁罐头制作系统";
                break;
            case 3:
                infoString = "达到7层解锁抽卡和英雄配置系统";
                break;
            case 4:
                infoString = "通过10层解锁技能树系统";
                break;
            case 5:
                infoString = "达到12层解锁竞技场系统";
                break;
            case 6:
                infoString = "通过15层解锁装备系统";
                break;
            default:
                break;
        }
        this["guideinfo"].Set(infoString);
        // An index above 6 sets an empty string and leaves the root hidden, but is still saved to
        // gametutorial.
        this["guideinforoot"].target.gameObject.SetActive(index <= 6);  //是<=到info才会被隐藏的

        GameManager.MGameData.MPlayerInfo.gametutorial = index;
        MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
    }
    //--------------------------------------------------------


    //杀死怪物数量
    public void ResetKillCount()
    {
        _current = 0;
        // Shows the counter as, for example, "0/10" when _oneBoCount is 10.
        _labelWave.text = _current.ToString() +"/"+ MonoSingleton<BoardData>.ShareInstance._oneBoCount.ToString();
    }
    public void AddKillOne()
    {
        _current++;
        // With _oneBoCount 10, an eleventh kill still shows "10/10".
        if (_current>MonoSingleton<BoardData>.ShareInstance._oneBoCount)
        {
            _current = MonoSingleton<BoardData>.ShareInstance._oneBoCount;
        }
        _labelWave.text = _current.ToString() + "/" + MonoSingleton<BoardData>.ShareInstance._oneBoCount.ToString();
    }
    /// <summary>
    /// 进度条成就界面显示
    /// </summary>
    /// <param name="stAchievement"></param>
    /// <param name="dyAchievement"></param>
    public void ShowAchievementScroll(StAchievement stAchievement, DyAchievement dyAchievement)
    {
        AchievementScrollCtrl.ShowAchievementScroll(this["achievementscroll"].target.gameObject, stAchievement, dyAchievement);
    }
    //---------------------------------------------------------

    /**
     * @brief MainGameUI的金币变化
     */
    public void GetCoinAnimation()
    {
        // ResetToBeginning before PlayForward restarts the scale tween from its start, even if it
        // is still running.
        coinAnimation.ResetToBeginning();
        coinAnimation.PlayForward();
    }

    public void WaveAnimation()
    {
        // As with the HP title, the wave animation is skipped during prestige.
        if (MainGameUIManager.isPrestige)
        {
            return;
        }

        waveAnimation.ResetToBeginning();
        waveAnimation.PlayForward();
    }

    /// <summary>
    /// 打开设置界面
    /// </summary>
    public void OpenSettingUI()
    {
        SettingUIManager.ShowSettingUI();
    }

    /// <summary>
    /// 打开每日任务界面
    /// </summary>
    public void OpenDailyTaskUI()
    {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_DailyTask, false);
        // Opening daily tasks moves the guide on only when GuideIndex is exactly 8.
        if (GuideManager.ShareInstance.GuideIndex == 8)
        {
            GuideManager.ShareInstance.GuideNineNext();
        }
    }

    /// <summary>
    /// 打开包裹界面
    /// </summary>
    public void OpenPackageUI()
    {
        PackageUIManager.ShowPackageUI();
    }


    public void UpdateSkillTreeUIReminder()
    {
        /**
         * 获取屏幕右方的技能树按钮红色UI的激活状态，如果有剩余的技能点数的话
         * 先进行激活状态消息判断，然后在Update一次置为需要激活状态
         */
        if (GameManager.MGameData.MPlayerInfo.skillpoint != 0)
        {
            // The badge shows the remaining skill point count and stays visible whenever the count
            // is nonzero.
            this["skilltreeremind"].target.gameObject.SetActive(true);//碰到不激活更新的时候还是会刷新，所以不影响
            this["skilltreeremindcount"].Set(GameManager.MGameData.MPlayerInfo.skillpoint.ToString());
        }
        else
        {
            this["skilltreeremind"].target.gameObject.SetActive(false);
        }
    }

    public void UpdateAchievementUIReminder()//进度<成就level的时候
    {
        /**
         * 获取屏幕右方的成就按钮红色UI的激活状态，如果有存在可领取的成就的话
         * 先进行激活状态消息判断，然后在Update或者做每日任务的时候置为需要激活状态
         */

        List<StAchievement> staList = MonoSingleton<DBManager>.ShareInstance.MStAchievementDB.GetObjects();
        List<DyAchievement> dyaList = MonoSingleton<DBManager>.ShareInstance.MDyAchievementDB.GetObjects();

        for (int i = 0; i < staList.Count; i++)
        {
            //遍历所有目标，判断它们是否有可领取的成就
            string[] levelMax = staList[i].target.Split(",".ToCharArray());

            if (dyaList[i].level == levelMax.Length)
            {
                continue;//达到最大level
            }

            //检测进度与目标的大小
            if (dyaList[i].progress >= new BigInteger(levelMax[dyaList[i].level], 10))
            {
                //激活红色UI
                this["achievementremind"].target.gameObject.SetActive(true);
                return;
            }

        }

        // Reached only when no entry has a threshold it can claim.
        this["achievementremind"].target.gameObject.SetActive(false);
    }

    public bool GetAchievementUIReminder()
    {

        // Reports the badge state set by UpdateAchievementUIReminder.
        return this["achievementremind"].target.gameObject.activeSelf;
    }

    public void ActiveLeftButton(bool flag)
    {
        this["btnobj1"].target.gameObject.SetActive(flag);
        this["btnobj2"].target.gameObject.SetActive(flag);
        this["btnobj3"].target.gameObject.SetActive(flag);
    }

    /// <summary>
    /// 0 hides all three buttons. 1 shows btnobj1 and leaves the others as they are. 2 hides all,
    /// then shows btnobj2. 3 shows all three. Any other value changes nothing.
    /// </summary>
    public void ActiveLeftButton(int i)
    {

        if (i == 0)
        {
            ActiveLeftButton(false);
        }
        else if (i == 1)
        {
            this["btnobj1"].target.gameObject.SetActive(true);

        }
        else if (i == 2)
        {
            ActiveLeftButton(false);
            this["btnobj2"].target.gameObject.SetActive(true);
        }
        else if (i == 3)
        {
            ActiveLeftButton(true);
            this["btnobj3"].target.gameObject.SetActive(true);
        }

    }

    public void ClickSaveData()
    {
        // Sends the HttpUpdate request at most once per 5-second cooldown, counted down in
        // OnUpdate.
        if (_clickSaveDatTime <=0)
        {
            MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();

            MonoSingleton<GameLogin3D>.ShareInstance.HttpUpdate();
            _clickSaveDatTime = 5f;
        }
       
        
       
    }

    public void ClickRankList()
    {
        LevelRankListManager.CreateSelf();
    }


}

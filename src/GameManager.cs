/*
 * Wires up the main game scene: it finds named scene objects by name on first use and caches them,
 * holds one static GameData shared by all callers, and runs startup and shutdown. Awake loads
 * saved values, sets the shared instance and touches the shared managers. Start then builds the
 * player, heroes, UI, zombies and scene, applies settings, runs guide and sign-in checks, and
 * passes the user id to the Android activity. On quit, player progress is clamped, saved locally
 * and queued for the server.
 */
using System;
using UnityEngine;


/// <summary>
/// 游戏邏輯
/// </summary>
public class GameManager : MonoBehaviour {

    /// <summary>
    /// On first read, finds "HeroPoint" and caches its children named "0" to "9" at the matching
    /// indices. If any child is missing, Transform.Find returns null and reading .gameObject
    /// throws, so that read does not cache the array.
    /// </summary>
    public GameObject[] MHeroPoints {
        get {
            if (_heroPoints == null) {
                _heroPoints = new GameObject[10];
                GameObject point = GameObject.Find("HeroPoint");
                for (int i = 0; i < 10; i++) {
                    _heroPoints[i] = point.transform.Find(i.ToString()).gameObject;
                }
            }
            return _heroPoints;
        }

    }
    private GameObject[] _heroPoints;
    static private GameData _gameData = null;

    /// <summary>
    /// Built and initialised on first read. Assigning null makes the next read build a fresh
    /// GameData.
    /// </summary>
    static public GameData MGameData {
        get {
            if (_gameData == null) {
                _gameData = new GameData();
                _gameData.Init();
            }
            return _gameData;
        }
        set {
            _gameData = value;
        }
    }


    private static GameManager _instance;
    /// <summary>
    /// Stays null until this component's Awake runs, so other scripts must not read it any earlier.
    /// </summary>
    public static GameManager ShareInstance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// GameObject.Find only sees active objects. A miss leaves the field null, so the search runs
    /// again on the next read. A destroyed object also compares equal to null, which triggers a new
    /// lookup.
    /// </summary>
    public GameObject BossStart {
        get {
            if (_bossStart == null) {
                _bossStart = GameObject.Find("BossStart");
            }
            return _bossStart;
        }
    }

    private GameObject _bossStart = null;

    public GameObject BossEnd {
        get {
            if (_bossEnd == null) {
                _bossEnd = GameObject.Find("BossEnd");
            }
            return _bossEnd;
        }
    }

    private GameObject _bossEnd = null;

    /// <summary>
    /// Not cached: each read runs Transform.Find and GetComponent again, and throws if "UICamera"
    /// is missing under the UI root.
    /// </summary>
    public Camera MCameraUI {
        get {
            return this.MUIRoot.transform.Find("UICamera").GetComponent<Camera>();
        }
    }

    public Camera MCameraGAME {
        get {
            return this.MGameRoot.transform.Find("MainCamera").GetComponent<Camera>();
        }
    }

    private GameObject _trailRoot = null;
    public GameObject MTrailRoot {
        get {
            if (_trailRoot == null) {
                _trailRoot = GameObject.Find("TrailRoot");
            }
            return _trailRoot;
        }
    }
    public GameObject SceneRoot {
        get {
            if (_sceneRoot == null) {
                _sceneRoot = GameObject.Find("Scene Root");
            }
            return _sceneRoot;
        }
    }
    private GameObject _sceneRoot = null;
    public GameObject MUIRoot {
        get {
            if (_uiRoot == null) {
                _uiRoot = GameObject.Find("UI Root");
            }
            return _uiRoot;
        }
    }
    GameObject _uiRoot = null;

    public GameObject MGameRoot {
        get {
            if (_gameRoot == null) {
                _gameRoot = GameObject.Find("GameRoot");
            }
            return _gameRoot;
        }
    }
    GameObject _gameRoot = null;

    public GameObject MTargetRoot {
        get {
            if (_targetRoot == null) {
                _targetRoot = GameObject.Find("targets");
            }
            return _targetRoot;
        }
    }
    GameObject _targetRoot = null;

    public GameObject MPointRoot {
        get {
            if (_pointRoot == null) {
                _pointRoot = GameObject.Find("points");
            }
            return _pointRoot;
        }
    }
    GameObject _pointRoot = null;

    public GameObject MEffectRoot {
        get {
            if (_effectRoot == null) {
                _effectRoot = GameObject.Find("EffectRoot");
            }
            return _effectRoot;
        }
    }
    GameObject _effectRoot = null;

    public GameObject MEffectRoot3D {
        get {
            if (_effectRoot3D == null) {
                _effectRoot3D = GameObject.Find("EffectRoot3D");
            }
            return _effectRoot3D;
        }
    }
    GameObject _effectRoot3D = null;

    public GameObject MLightPK {
        get {
            if (_lightPK == null) {
                _lightPK = GameObject.Find("LightPK");
            }
            return _lightPK;
        }
    }
    GameObject _lightPK = null;

    public GameObject MEndBoss {
        get {
            if (_endBoss == null) {
                _endBoss = GameObject.Find("EndBoss");
            }
            return _endBoss;
        }
    }
    GameObject _endBoss = null;

    public GameObject MPlayerClones {
        get {
            if (playerClones == null) {
                playerClones = GameObject.Find("PlayerClones");
            }
            return playerClones;
        }
    }
    GameObject playerClones = null;

    /// <summary>
    /// Fills indices 0 to 9 from "EndPoint1" to "EndPoint10", so index 3 holds "EndPoint4". Once
    /// built, the array is never rebuilt, so a point missing on first read stays null.
    /// </summary>
    public GameObject[] MEndPointS {
        get {
            if (_endPoints == null) {
                _endPoints = new GameObject[10];
                for (int i = 1; i <= 10; i++) {
                    _endPoints[i - 1] = GameObject.Find("EndPoint" + i);
                }
            }
            return _endPoints;
        }
    }
    private GameObject[] _endPoints;

    public GameObject MEnemyRoot {
        get {
            if (_enemyRoot == null) {
                _enemyRoot = GameObject.Find("EnemyRoot");
            }
            return _enemyRoot;
        }
    }
    GameObject _enemyRoot = null;

    public GameObject MPlyerPoint {
        get {
            if (_playerPoint == null) {
                _playerPoint = GameObject.Find("PlayerPoint");
            }
            return _playerPoint;
        }
    }
    GameObject _playerPoint = null;

    public GameObject MStartPoint {
        get {
            if (_startPoint == null) {
                _startPoint = GameObject.Find("StartPoint");
            }
            return _startPoint;

        }

    }
    GameObject _startPoint = null;

    public GameObject MFarmerRoot {
        get {
            if (_farmerRoot == null) {
                _farmerRoot = GameObject.Find("FarmerRoot");
            }
            return _farmerRoot;

        }

    }
    GameObject _farmerRoot = null;

    /// <summary>
    /// 已经出现的最大主角ID
    /// </summary>
    [HideInInspector]
    public int _maxShowHero = 0;

    void Awake() {
        //刷新频率为30，节约手机资源
        Application.targetFrameRate = 30;
        // Defaults to 0 when the key has never been saved.
        _maxShowHero = PlayerPrefs.GetInt("maxShowHero", 0);
        // The light must still be active here for GameObject.Find to see it. The cached reference
        // keeps working after it is hidden, though a fresh Find would no longer return it.
        MLightPK.SetActive(false);
        // Set only after the lookup above; code that runs before this line sees ShareInstance as
        // null.
        _instance = this;
        // None of these locals is used again. They are read only for their side effects, which for
        // MGameData means creating and initialising it now.
        GameData gameData = GameManager.MGameData;
        GameListener gameListener = GameListener.ShareInstance;
        GameInput input = GameInput.ShareInstance;
        // The first stored player record goes into Tags, and Start later reads its userId for the
        // Android call.
        HttpPlayer httpPlayer = DBManager.ShareInstance.MHttpPlayerDB.GetFirst();
        Tags.MHttpPlayer = httpPlayer;

        // Background music starts only when the saved music flag is on.
        if (GameManager.MGameData.MPlayerInfo.music)
            MusicProxyManager.ShareInstance.PlayBGM();
        DBManager.ShareInstance.MDyEquipmentDB.UpdateTempValue();
        DBManager.ShareInstance.MDyArtifactDB.UpdateTempValue();
    }

    void Start() {
        GameLogin3D.ShareInstance.InitPlayer();

        MGameData.UpdateArtifactData();

        // Captured before heroes and UI load, and used further down to decide whether the real
        // guide starts.
        bool canGuide = GuideManager.ShareInstance.GuideShowStart();

        // 加载住角
        GameLogin3D.ShareInstance.InitHeros(false);
        MainGameUIManager.ShowMainGameUI();
        MainGameTitleManager.ShowMainGameTitle();

        // 加载僵尸
        GameLogin3D.ShareInstance.InitZombieFirst();

        // 初始化当前僵尸序列
        BoardData.ShareInstance._haveCreateEnemyCount = MGameData.MPlayerInfo.minutiaLevel;
        GameLogin3D.ShareInstance.InitScene();

        InitSettings();

        MGameData.UpdateGuideInfo();
        // The account is set only when a username exists. It passes the level of the leader skill
        // with ID 1.
        if (!string.IsNullOrEmpty(MGameData.MPlayerInfo.username)) {
            DataRecorder.SetAccount(MGameData.MPlayerInfo.username,
                DBManager.ShareInstance.MDyLeaderSkillDB.GetObjectByID(1).level);
        }
        if (canGuide)
            GuideManager.ShareInstance.RealGuideStart();

        HeroUIManager.ShareInstance.UpdateGuideCreateHero();

        // The sign-in panel opens only when the guide has reached step 18 or later and no sign-in
        // task is recorded for today. The out value is ignored.
        if (GuideManager.ShareInstance.GuideIndex >= 18) {
            int i = 0;
            bool haveGet = DBManager.ShareInstance.MDySignTaskDB.HaveSignTaskToday(out i);
            if (!haveGet) {

                SignTaskUIManager.ShowSelf();

            }
        }

        // Uses JNI to get the current Unity activity and call its Java method SetUserId with the
        // id as a string. The using blocks release both Java references.
        using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject uo = up.GetStatic<AndroidJavaObject>("currentActivity")) {
                uo.Call("SetUserId", Tags.MHttpPlayer.userId.ToString());
            }
        }
    }

    /// <summary>
    /// Applies the saved player settings. On every camera, the antialiasing and fog effects are
    /// both switched by the same antialiasing flag. Shadows are hard-only or off, and volume is 0.5
    /// or 0 depending on the music and sound flags.
    /// </summary>
    public void InitSettings() {
        for (int i = 0; i < Camera.allCameras.Length; i++) {
            UnityStandardAssets.ImageEffects.Antialiasing antialiasing = Camera.allCameras[i].GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>();
            if (antialiasing != null) {
                antialiasing.enabled = GameManager.MGameData.MPlayerInfo.antialiasing;
            }
            UnityStandardAssets.ImageEffects.GlobalFog fog = Camera.allCameras[i].GetComponent<UnityStandardAssets.ImageEffects.GlobalFog>();
            if (fog != null) {
                fog.enabled = GameManager.MGameData.MPlayerInfo.antialiasing;
            }
        }
        QualitySettings.shadows = GameManager.MGameData.MPlayerInfo.shadow ? ShadowQuality.HardOnly : ShadowQuality.Disable;
        AudioManager.ShareInstance.ChangeBGVolume(GameManager.MGameData.MPlayerInfo.music ? 0.5f : 0f);
        AudioManager.ShareInstance.ChangeFXVolume(GameManager.MGameData.MPlayerInfo.sound ? 0.5f : 0f);
        Localization.language = GameManager.MGameData.MPlayerInfo.language;
    }

    /// <summary>
    /// Clamps the enemy counter to 0–9 before saving: 12 becomes 9 and -1 becomes 0. The quit time
    /// is stored with DateTime.ToString in the current culture's format. The local database is
    /// written before the server sync and send are started.
    /// </summary>
    void OnApplicationQuit() {
        PlayerPrefs.SetInt("maxShowHero", _maxShowHero);

        int level = BoardData.ShareInstance._haveCreateEnemyCount;
        if (level < 0) {
            level = 0;
        }
        else if (level > 9) {
            level = 9;
        }
        GameManager.MGameData.MPlayerInfo.minutiaLevel = level;
        GameManager.MGameData.MPlayerInfo.lastQuitTime = DateTime.Now.ToString();

        DBManager.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);

        // 同步到服务器
        GameLogin3D.ShareInstance.HttpUpdate();
        HttpManager.ShareInstance.SendAll();
    }

    void OnApplicationFocus() {
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Space)) {
        }
    }

    /// <summary>
    /// Linear scan that stops at the first hero with the requested type. Returns false when the
    /// hero list is empty.
    /// </summary>
    public bool IsHaveFarmer(Farmer_Type farmerType) {
        bool have = false;

        for (int i = 0; i < BoardData.ShareInstance.Heros.Count; i++) {
            if (BoardData.ShareInstance.Heros[i].MCurrent_Farmer_Type == farmerType) {
                have = true;
                break;
            }
        }
        return have;
    }

    /// <summary>
    /// Forwards the purchase confirmation to the store UI manager held by the main game UI.
    /// </summary>
    public void OnPurchaseConfirm() {
        MainGameUIManager.ShareInstance._storeUIManager.OnPurchaseConfirm();
    }
}

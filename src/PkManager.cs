/*
 * Sets up and runs a two-player PK scene. Awake reads the local player from Tags.MHttpPlayer and
 * the opponent from Tags.MRankOtherPlayer, builds a PkData for each and spawns a PlayerPKCtrl
 * under the Hero1 and Hero2 scene points. Start then takes a random boss from the pool and swaps
 * its ZBoss component for a ZBossPK whose HP comes from both players' hero attack. After a
 * four-second wait it switches to E_Pk and starts both attacks. Update flashes the shared renderer
 * material between two colours for one second after a BeHurt call, and ShareInstance returns the
 * last instance that ran Awake.
 */
using UnityEngine;
using System.Collections;

public class PkManager : MonoBehaviour {

    public PK_State_Enum _state;
    public Renderer _renderer;

    private static PkManager _instance;
    public static PkManager ShareInstance { get { return _instance; } }
    public ZBossPK _bossPK;

    GameObject _bossStart;
    GameObject _bossEnd;
    GameObject _fontRoot;
    GameObject _uiRoot;
    Camera _cameraGame;
    GameObject _enemyRoot;
    GameObject _hero1Point;
    GameObject _hero2Point;

    public PlayerPKCtrl _hero1;
    public PlayerPKCtrl _hero2;

    PkData _pkDataHero1;
    PkData _pkDataHero2;

    public Color _startColor;
    public Color _endColor;
    Color _tempColor;
    public float _doTime = 0;
    public float _speed;
    int _type = 0;

    /// <summary>
    /// Each scene lookup below is cached on first access. GameObject.Find returns null when no
    /// active object has that name, so a failed lookup is tried again on the next access.
    /// </summary>
    public GameObject BossStart
    {
        get
        {
            if(_bossStart == null)
            {
                _bossStart = GameObject.Find("BossStart");
            }
            return _bossStart;
        }
    }

    public GameObject BossEnd
    {
        get
        {
            if(_bossEnd == null)
            {
                _bossEnd = GameObject.Find("BossEnd");
            }
            return _bossEnd;
        }
    }

    public GameObject FontRoot
    {
        get
        {
            if(_fontRoot == null)
            {
                _fontRoot = GameObject.Find("FontRoot");
            }
            return _fontRoot;
        }
    }

    public GameObject MUIRoot
    {
        get
        {
            if(_uiRoot == null)
            {
                _uiRoot = GameObject.Find("UIRoot");
            }
            return _uiRoot;
        }
    }

    public Camera MCameraGAME
    {
        get
        {
            if(_cameraGame == null)
            {
                // Throws NullReferenceException if no active object named MainCamera exists.
                _cameraGame = GameObject.Find("MainCamera").GetComponent<Camera>();
            }
            return _cameraGame;
        }
    }

    public GameObject EnemyRoot
    {
        get
        {
            if(_enemyRoot == null)
            {
                _enemyRoot = GameObject.Find("EnemyRoot");
            }
            return _enemyRoot;
        }
    }

    public GameObject Hero1Point
    {
        get
        {
            if(_hero1Point == null)
            {
                _hero1Point = GameObject.Find("Hero1");
            }
            return _hero1Point;
        }
    }

    public GameObject Hero2Point
    {
        get
        {
            if(_hero2Point == null)
            {
                _hero2Point = GameObject.Find("Hero2");
            }
            return _hero2Point;
        }
    }

    void Awake() {
        _instance = this;

        string[] equipment1 = Tags.MHttpPlayer.equipment.Split (',');
        string[] equipment2 = Tags.MRankOtherPlayer.equipment.Split (',');

        // Each equipment string must have exactly four comma-separated indices. Otherwise an error
        // is logged and Awake returns before building either fighter or the title UI.
        if (equipment1.Length != 4 || equipment2.Length != 4) {
            Debug.LogError ("PK Error1");
            return;
        }

        // A dps string without a decimal point gets .0 appended before it reaches BigNumber, so
        // 1200 becomes 1200.0; crit gets the same suffix below.
        string heroDps1 = Tags.MHttpPlayer.heroDps.Contains (".") ? Tags.MHttpPlayer.heroDps : Tags.MHttpPlayer.heroDps + ".0";
        string heroDps2 = Tags.MRankOtherPlayer.heroDps.Contains (".") ? Tags.MRankOtherPlayer.heroDps : Tags.MRankOtherPlayer.heroDps + ".0";
        string leadDps1 = Tags.MHttpPlayer.leadDps.Contains (".") ? Tags.MHttpPlayer.leadDps : Tags.MHttpPlayer.leadDps + ".0";
        string leadDps2 = Tags.MRankOtherPlayer.leadDps.Contains (".") ? Tags.MRankOtherPlayer.leadDps : Tags.MRankOtherPlayer.leadDps + ".0";

        _state = PK_State_Enum.E_Init;
        _pkDataHero1 = new PkData();
        _pkDataHero1._id = Tags.MHttpPlayer.userId;
        _pkDataHero1._cri = new BigNumber(Tags.MHttpPlayer.crit.ToString() + ".0");
        _pkDataHero1._heroAttack = new BigNumber(heroDps1);
        _pkDataHero1._clickAttack = new BigNumber(leadDps1);
        _pkDataHero1._name = Tags.MHttpPlayer.name;
        _pkDataHero1._wuqiIndex = int.Parse(equipment1 [0]);
        _pkDataHero1._chibangIndex = int.Parse(equipment1 [1]);
        _pkDataHero1._jianjiaIndex = int.Parse(equipment1 [2]);
        _pkDataHero1._yifuIndex = int.Parse(equipment1 [3]);
        _pkDataHero1._attackTime = 0.2f;
        _pkDataHero1._tempTime = 0;
        // heroLevel is a comma list of id|level|count entries; for example, 3|10|2 gives hero 3 at
        // level 10 with count 2. A repeated hero id makes Dictionary.Add throw ArgumentException.
        if (!string.IsNullOrEmpty (Tags.MHttpPlayer.heroLevel)) {
            string[] tempLevels = Tags.MHttpPlayer.heroLevel.Split (',');
            for (int i = 0; i < tempLevels.Length; i++) {
                string[] levels = tempLevels [i].Split ('|');
                int heroId = int.Parse (levels [0]);
                int lv = int.Parse (levels [1]);
                int count = int.Parse (levels [2]);
                _pkDataHero1._heros.Add (heroId, new PKHeroData (heroId, lv, count));
            }
        }
        // The float overload of Random.Range returns a value from 1 to 1.8, which replaces the 0.2
        // assigned above; each fighter draws its own value.
        _pkDataHero1._attackTime = Random.Range (1, 1.8f);

        _pkDataHero2 = new PkData();
        _pkDataHero2._id = Tags.MRankOtherPlayer.userId;
        _pkDataHero2._cri = new BigNumber(Tags.MRankOtherPlayer.crit.ToString() + ".0");
        _pkDataHero2._heroAttack = new BigNumber(heroDps2);
        _pkDataHero2._clickAttack = new BigNumber(leadDps2);
        _pkDataHero2._name = Tags.MRankOtherPlayer.name;
        _pkDataHero2._wuqiIndex = int.Parse(equipment2[0]);
        _pkDataHero2._chibangIndex = int.Parse(equipment2[1]);
        _pkDataHero2._jianjiaIndex = int.Parse(equipment2[2]);
        _pkDataHero2._yifuIndex = int.Parse(equipment2[3]);
        _pkDataHero2._attackTime = 0.2f;
        _pkDataHero2._tempTime = 0;
        if (!string.IsNullOrEmpty (Tags.MRankOtherPlayer.heroLevel)) {
            string[] tempLevels = Tags.MRankOtherPlayer.heroLevel.Split (',');
            for (int i = 0; i < tempLevels.Length; i++) {
                string[] levels = tempLevels [i].Split ('|');
                int heroId = int.Parse (levels [0]);
                int lv = int.Parse (levels [1]);
                int count = int.Parse (levels [2]);
                _pkDataHero2._heros.Add (heroId, new PKHeroData (heroId, lv, count));
            }
        }
        _pkDataHero2._attackTime = Random.Range (1, 1.8f);

        // Both fighters come from the same PlayerPK resource, are parented to their scene point
        // and scaled to a tenth. The names 1 and 2 tell the two instances apart.
        _hero1 = (Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("PlayerPK", Hero1Point.transform.position) as GameObject).GetComponent<PlayerPKCtrl>();
        _hero1.transform.parent = Hero1Point.transform;
        _hero1.transform.localScale = Vector3.one * 0.1f;
        _hero1.InitByPlayerData(_pkDataHero1);
        _hero1.name = "1";
        _hero2 = (Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("PlayerPK", Hero2Point.transform.position) as GameObject).GetComponent<PlayerPKCtrl>();
        _hero2.transform.parent = Hero2Point.transform;
        _hero2.transform.localScale = Vector3.one * 0.1f;
        _hero2.InitByPlayerData(_pkDataHero2);
        _hero2.name = "2";

        PKGameTitleCtrl.Create (GameObject.Find ("UIRoot"));
    }

    void Start() {
        // Random.Range with int arguments excludes the upper bound, so this gives 3 to 12, which
        // is then cast to the pool type of the boss.
        int rand = Random.Range (0, 10) + 3;
        if (rand < 3) {
            rand = 3;
        }
        if (rand > 12) {
            rand = 12;
        }

        Pool_Type_Enum monsterType = (Pool_Type_Enum)rand;  
        GameObject bossTemp = GameObjectPool.ShareInstance.Create (monsterType);
        bossTemp.transform.parent = EnemyRoot.transform;
        bossTemp.transform.localScale = Vector3.one * 3f;
        ZBoss z = bossTemp.GetComponent<ZBoss> ();
        // Unity destroys the component at the end of the frame, so ZBoss is still attached while
        // ZBossPK is added and initialised.
        Destroy(z);
        _bossPK = bossTemp.AddComponent<ZBossPK>();
        _bossPK.Init (CalcBossHP(_pkDataHero1._heroAttack, _pkDataHero2._heroAttack), monsterType);
        NGUITools.AddChild (_hero1.gameObject, Resources.Load<GameObject>("Effects/Hero/Effect_Hero_Birth"));
        NGUITools.AddChild (_hero2.gameObject, Resources.Load<GameObject>("Effects/Hero/Effect_Hero_Birth"));

        PKTimePanel.CreateSelf ();

        StartCoroutine (WaitPk(4));
    }

    /// <summary>
    /// The match starts only here: after the wait, both fighters attack at once and the boss object
    /// is activated.
    /// </summary>
    IEnumerator WaitPk(float time) {
        yield return new WaitForSeconds (time);
        _state = PK_State_Enum.E_Pk;
        _hero1.DoAttack ();
        _hero2.DoAttack ();
        _bossPK.gameObject.SetActive (true);
    }

    void Update() {
        if (_state == PK_State_Enum.E_Init) {
            
        } else if (_state == PK_State_Enum.E_Pk) {
            
        }

        // While _doTime is positive, _type picks the direction: 0 fades towards _endColor and 1
        // fades back towards _startColor. Lerp only approaches its target, and Unity's Color
        // equality is approximate, so the direction flips once the colour is close enough. When
        // time runs out the start colour is restored.
        if (_doTime > 0) {
            _doTime -= Time.deltaTime;
            if (_type == 0) {
                if (_tempColor != _endColor) {
                    // Each frame moves the current colour by deltaTime times _speed towards the end colour.
                    _tempColor = Color.Lerp (_tempColor, _endColor, Time.deltaTime * _speed);
                    // sharedMaterial changes the material asset itself, so every renderer using
                    // that material changes colour too.
                    _renderer.sharedMaterial.color = _tempColor;
                } else {
                    _type = 1;
                    _tempColor = _endColor;
                }
            } else {
                if (_tempColor != _startColor) {
                    _tempColor = Color.Lerp (_tempColor, _startColor, Time.deltaTime * _speed);
                    _renderer.sharedMaterial.color = _tempColor;
                } else {
                    _type = 0;
                    _tempColor = _startColor;
                }
            }
        } else {
            _tempColor = _startColor;
            _renderer.sharedMaterial.color = _startColor;
        }
    }

    public void BeHurt() {
        // A hit during a running flash is ignored and does not extend it; otherwise a one-second
        // flash starts from the start colour.
        if (_doTime <= 0) {
            _doTime = 1f;
            _tempColor = _startColor;
            _type = 0;
        }
    }

    public void StopHero() {
        _hero1.StopAttack ();
        _hero2.StopAttack ();
    }

    /// <summary>
    /// Boss HP is 250 times the sum of both hero attacks: attacks of 100 and 60 give 160 × 250 =
    /// 40000. The integer digits of that product are parsed as a base-10 BigInteger.
    /// </summary>
    BigInteger CalcBossHP(BigNumber hero1Atk, BigNumber hero2Atk) {
        BigNumber temp = (hero1Atk + hero2Atk) * new BigNumber("250.0");
        return new BigInteger(temp.ToIntString(), 10);
    }
}

/*
 * Runs the main battle loop: it spawns waves of pooled zombies on a timer, switches to a boss on
 * every fifth level, moves to the next level once a wave or boss is cleared, and rolls material
 * and equipment drops. Most of the shared state lives in the BoardData singleton: the spawn timer,
 * the created count, the zombie list, the boss and the HP values. Update reads that state every
 * frame, and the kill handlers DestoryZombie and DestoryBoss rewrite it. InitZombieFirst has to
 * run before any spawning so the per-level HP and coin values exist; CreateZombieNormal and
 * CreateZombieBoss then clear _createStop so Update can spawn. The class also places the player
 * and hero models, reskins the scene for each five-level band, and posts the player's record over
 * HTTP at intervals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary> 登陆模块游戏管理者
/// 
/// </summary>
public class GameLogin3D : MonoSingleton<GameLogin3D>
{
    // 数据更新用
    public bool _isUpdateHttp;
    /// <summary>
    /// Starts at 300, so the first frame in the normal or boss state already passes Update's
    /// 20-second threshold and uploads at once; after that it resets to 0 and counts up again.
    /// _isUpdateHttp above is set before each upload and is cleared only by the callbacks for
    /// request handler 1, so a second upload does not start while one is pending.
    /// </summary>
    public float _updateTime = 300f;

    // 是否显示面板
    public bool _isShowPanel;
    // 循环次数
    public int _loopCount;
    // boss是否是上次失败的
    public bool _loopBoosBefore;

    /// <summary>
    /// Length copied into _tempBossTime by InitBossData and DuressOverBoss; nothing in this class
    /// counts _tempBossTime down.
    /// </summary>
    public float _bossTime = 30f;
    public float _tempBossTime;

    // Boss来临提示
    private GameObject _bosswarning;
    /// <summary>
    /// Set by DestoryBoss when the guide index is at most 9 and the level is at most 5; the next
    /// DestoryZombie call consumes it, moves the guide to step 10 and clears it, so it fires once.
    /// </summary>
    private bool _needMaskCan;

    // 金币管理
    private List<GameObject> _coins = new List<GameObject>();

    // 关卡状态
    public Logic_State_Enum _state;
    // 记录中断状态
    public Logic_State_Enum _lastState;
    // 已创建的英雄
    private Dictionary<int, BaseHeroCtrl> _heros = new Dictionary<int, BaseHeroCtrl>();
    // 增加金币的关注
    public void AddCoin(GameObject coin)
    {
        // No duplicate check is made, so the same object can appear in the list more than once;
        // List.Remove in RemoveCoin drops only the first occurrence.
        _coins.Add(coin);
    }
    // 减少金币的关注
    public void RemoveCoin(GameObject coin)
    {
        // A null or untracked coin is ignored, so calling this for a coin already cleared by
        // DestoryAllCoin does nothing.
        if (coin != null && _coins.Contains(coin))
        {
            _coins.Remove(coin);
        }
    }
    // 销毁所有金币
    public void DestoryAllCoin()
    {
        // Destroy is called for every live entry and the list is emptied in one Clear afterwards;
        // the Unity null check skips entries whose objects were already destroyed elsewhere.
        int count = _coins.Count;
        for (int i = 0; i < count; i++)
        {
            if (_coins[i] != null)
            {
                UnityEngine.Object.Destroy(_coins[i]);
            }
        }
        _coins.Clear();
    }
    // 查找英雄
    public BaseHeroCtrl FindHero(int heroId)
    {
        // Returns null when the hero was never created by InitHeros or UpdateHeros, or has since
        // been removed.
        if (_heros.ContainsKey(heroId)) return _heros[heroId];
        return null;
    }
    // 获取等级
    public int GetHeroLevel(int heroId)
    {
        // Gives 0 for a hero that is not on the field, which includes a configured hero InitHeros
        // skipped for being level 0.
        if (_heros.ContainsKey(heroId)) return _heros[heroId].MLevel;
        return 0;
    }
    public string GetHeroName(int heroId)
    {
        // Fixed id-to-display-name table for ids 1 to 10; any other id yields an empty string.
        switch (heroId)
        {
            case 1: return "精灵射手";
            case 2: return "克拉克";
            case 3: return "篮球小子";
            case 4: return "卡尔";
            case 5: return "战神";
            case 6: return "莉莉丝";
            case 7: return "双刀火鸡";
            case 8: return "旱魃";
            case 9: return "花野真衣";
            case 10: return "凯丽";
        }
        return string.Empty;
    }
    public void InitPlayer()
    {
        // Instantiates the player at MPlyerPoint, parents it there at a tenth of its scale and
        // puts it on the Player layer; the five blocks below then dress one slot each.
        GameObject go = Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("Player", GameManager.ShareInstance.MPlyerPoint.transform.position) as GameObject;
        go.transform.parent = GameManager.ShareInstance.MPlyerPoint.transform;
        go.transform.localScale = Vector3.one * 0.1f;
        go.layer = LayerMask.NameToLayer("Player");

        // All five blocks follow one pattern. An id of 0 means the slot is empty, and
        // ChangeSelfWear gets the slot code (1 weapon, 2 wing, 3 shoulder, 4 armor, 5 light) with
        // index -1. Otherwise the static equipment record supplies both the slot type and the
        // wearIndex, so the stored id must exist in MStEquipmentDB, since st is used without a
        // null check.
        if (GameManager.MGameData.MPlayerInfo.curweaponid == 0)
        {
            PlayerCtrl.ShareInstance.ChangeSelfWear(1, -1);
        }
        else
        {
            StEquipment st = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(GameManager.MGameData.MPlayerInfo.curweaponid);
            int type = st.type;
            int index = st.wearIndex;
            PlayerCtrl.ShareInstance.ChangeSelfWear(type, index);
        }
        if (GameManager.MGameData.MPlayerInfo.curwingid == 0)
        {
            PlayerCtrl.ShareInstance.ChangeSelfWear(2, -1);
        }
        else
        {
            StEquipment st = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(GameManager.MGameData.MPlayerInfo.curwingid);
            int type = st.type;
            int index = st.wearIndex;
            PlayerCtrl.ShareInstance.ChangeSelfWear(type, index);
        }
        if (GameManager.MGameData.MPlayerInfo.curshoulderid == 0)
        {
            PlayerCtrl.ShareInstance.ChangeSelfWear(3, -1);
        }
        else
        {
            StEquipment st = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(GameManager.MGameData.MPlayerInfo.curshoulderid);
            int type = st.type;
            int index = st.wearIndex;
            PlayerCtrl.ShareInstance.ChangeSelfWear(type, index);
        }
        if (GameManager.MGameData.MPlayerInfo.curarmorid == 0)
        {
            PlayerCtrl.ShareInstance.ChangeSelfWear(4, -1);
        }
        else
        {
            StEquipment st = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(GameManager.MGameData.MPlayerInfo.curarmorid);
            int type = st.type;
            int index = st.wearIndex;
            PlayerCtrl.ShareInstance.ChangeSelfWear(type, index);
        }
        if (GameManager.MGameData.MPlayerInfo.curlightid == 0)
        {
            PlayerCtrl.ShareInstance.ChangeSelfWear(5, -1);
        }
        else
        {
            StEquipment st = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(GameManager.MGameData.MPlayerInfo.curlightid);
            int type = st.type;
            int index = st.wearIndex;
            PlayerCtrl.ShareInstance.ChangeSelfWear(type, index);
        }

    }
    /// <summary>
    /// Called with one hero's new data. If that hero is already on the field, only its level and
    /// name are refreshed and nothing is repositioned or created.
    /// </summary>
    public void UpdateHeros(StFarmer sf, int oldLevel, int nowLevel)
    {
        if (_heros.ContainsKey(sf.id))
        {
            _heros[sf.id].MLevel = sf.level;
            _heros[sf.id].MName = sf.name;
            return;
        }
        // An empty heroconfig means an empty formation: every created hero is destroyed and the
        // dictionary is emptied.
        if (string.IsNullOrEmpty(GameManager.MGameData.MPlayerInfo.heroconfig))
        {
            foreach (KeyValuePair<int, BaseHeroCtrl> kv in _heros)
            {
                UnityEngine.Object.Destroy(kv.Value.gameObject);
            }
            _heros.Clear();
            return;
        }

        // heroconfig is a comma-separated list of hero ids, and position i selects spawn point
        // MHeroPoints[i]; for example "3,1" puts hero 3 at point 0 and hero 1 at point 1. Each
        // entry must parse as an int and have a farmer-cache entry, and there must be at least as
        // many points as entries, or an exception ends the loop.
        string[] confs = GameManager.MGameData.MPlayerInfo.heroconfig.Split(',');
        for (int i = 0; i < confs.Length; i++)
        {
            int heroId = int.Parse(confs[i]);
            int indexPoint = i;
            // The parameter sf is overwritten here with the cached record of the hero at this
            // position, so from here on it describes that hero and not the one passed in.
            sf = GameManager.MGameData.GetFarmerCache()[heroId];
            if (_heros.ContainsKey(heroId))
            {
                DebugEx.Log("已经存在该英雄!");
                Vector3 point = GameManager.ShareInstance.MHeroPoints[indexPoint].transform.position;
                _heros[heroId].transform.position = point;
                // Facing depends on the spawn point's name, which must parse as an int. Even names
                // turn the hero to 30 degrees and odd names to -30, except hero 6, which turns to
                // -80. For example a point named "4" gives 30 and one named "3" gives -30.
                if (int.Parse(GameManager.ShareInstance.MHeroPoints[indexPoint].name) % 2 == 0)
                {
                    _heros[heroId].transform.localRotation = Quaternion.Euler(0, 30, 0);
                }
                else
                {
                    if (sf.id == 6)
                    {
                        _heros[heroId].transform.localRotation = Quaternion.Euler(0, -80, 0);
                    }
                    else
                    {
                        _heros[heroId].transform.localRotation = Quaternion.Euler(0, -30, 0);
                    }
                }
            }
            else
            {
                Vector3 point = GameManager.ShareInstance.MHeroPoints[indexPoint].transform.position;
                GameObject go = BaseHeroCtrl.CreateFarmer((Farmer_Type)sf.id, point);
                if (go != null)
                {
                    // Hero 1 is scaled to 0.3 and all others to 0.38. InitHeros uses 0.3 for every
                    // hero, and this method does not rescale heroes that already exist.
                    if (sf.id == 1)
                    go.transform.localScale = Vector3.one * 0.3f;
                    else
                    {
                         go.transform.localScale = Vector3.one * 0.38f;
                    }
                        
                    // Setting transform.parent keeps the world position in Unity, so the hero
                    // stays on the spawn point chosen above.
                    go.transform.parent = GameManager.ShareInstance.MPlyerPoint.transform;
                    BaseHeroCtrl hero = go.GetComponent<BaseHeroCtrl>();
                    hero.MCurrent_Farmer_Type = (Farmer_Type)sf.id;
                    // The hero is registered both in BoardData.Heros and in _heros keyed by its
                    // id; this class uses _heros for every lookup, reposition and destroy.
                    MonoSingleton<BoardData>.ShareInstance.Heros.Add(hero);
                    hero.MLevel = sf.level;
                    hero.MName = sf.name;
                    _heros.Add(sf.id, hero);

                    // A type string equal to "物理" gives the physical attack type; any other value
                    // gives magic.
                    if (sf.type.Equals("物理"))
                    {
                        hero._attackType = Hero_AttackType_Type.E_Physic;
                    }
                    else
                    {
                        hero._attackType = Hero_AttackType_Type.E_Magic;
                    }

                    if (int.Parse(GameManager.ShareInstance.MHeroPoints[indexPoint].name) % 2 == 0)
                    {
                        go.transform.localRotation = Quaternion.Euler(0, 30, 0);
                    }
                    else
                    {

                        if (sf.id == 6)
                        {
                            go.transform.localRotation = Quaternion.Euler(0, -80, 0);
                        }
                        else
                        {
                            go.transform.localRotation = Quaternion.Euler(0, -30, 0);
                        }

                    }
                    hero.SetState(Hero_State.E_Idle);

                }
            }
        }
    }
    /// <summary>
    /// Rebuilds the field from heroconfig in two passes: first heroes no longer listed are
    /// destroyed, then each listed hero is moved to its point or created. With clear set, every
    /// listed hero that already exists is repositioned and then destroyed, and it is not recreated
    /// in this call; a later call without clear creates it again.
    /// </summary>
    public void InitHeros(bool clear=false)
    {
        Dictionary<int, StFarmer> farmerCache = GameManager.MGameData.GetFarmerCache();
        // Same empty-config shortcut as in UpdateHeros: all heroes are destroyed.
        if (string.IsNullOrEmpty(GameManager.MGameData.MPlayerInfo.heroconfig))
        {
            foreach (KeyValuePair<int, BaseHeroCtrl> kvs in _heros)
            {
                UnityEngine.Object.Destroy(kvs.Value.gameObject);
            }
            _heros.Clear();
            return;
        }
        string[] confs = GameManager.MGameData.MPlayerInfo.heroconfig.Split(',');
        Debug.Log("装配英雄:" + GameManager.MGameData.MPlayerInfo.heroconfig);
        // 先清理一遍不在列表的id
        List<int> nowKeys = new List<int>(_heros.Keys);
        // The keys are copied to a list first because entries are removed from _heros inside the
        // loop, and removing entries while enumerating the dictionary itself would throw. For
        // example, with heroes 1, 3 and 7 alive and config "3,1", only hero 7 is destroyed.
        for (int i = 0; i < nowKeys.Count; i++)
        {
            bool notInConfig = true;
            for (int j = 0; j < confs.Length; j++)
            {
                int heroId = int.Parse(confs[j]);
                if (heroId == nowKeys[i])
                {
                    notInConfig = false;
                }
            }
            if (notInConfig)
            {
                UnityEngine.Object.Destroy(_heros[nowKeys[i]].gameObject);
                _heros.Remove(nowKeys[i]);
            }
        }

        for (int i = 0; i < confs.Length; i++)
        {
            int heroId = int.Parse(confs[i]);
            int indexPoint = i;
            // The dictionary indexer throws KeyNotFoundException if the cache has no record for a
            // configured id.
            StFarmer farmer = farmerCache[heroId];
            if (_heros.ContainsKey(heroId))
            {
                DebugEx.Log("已经存在该英雄!");
                Vector3 point = GameManager.ShareInstance.MHeroPoints[indexPoint].transform.position;
                _heros[heroId].transform.position = point;
                if (int.Parse(GameManager.ShareInstance.MHeroPoints[indexPoint].name) % 2 == 0)
                {
                    _heros[heroId].transform.localRotation = Quaternion.Euler(0, 30, 0);
                }
                else
                {
                    if (farmer.id == 6)
                    {
                        _heros[heroId].transform.localRotation = Quaternion.Euler(0, -80, 0);
                    }
                    else
                    {
                        _heros[heroId].transform.localRotation = Quaternion.Euler(0, -30, 0);
                    }
                }

                if (clear)
                {
                    UnityEngine.Object.Destroy(_heros[heroId].gameObject);
                    _heros.Remove(heroId);
                }
                else
                {
                    _heros[heroId].MLevel = farmer.level;
                    _heros[heroId].MName = farmer.name;
                }
            }
            else
            {
                // 不能直接创建,检查等级
                if (farmer.level == 0)
                {
                    if (_heros.ContainsKey(heroId))
                    {
                        UnityEngine.Object.Destroy(_heros[heroId].gameObject);
                        _heros.Remove(heroId);
                    }
                    continue;
                }
                // 创建
                Vector3 point = GameManager.ShareInstance.MHeroPoints[indexPoint].transform.position;
                // Reached only for heroes whose level is not 0. A level 0 hero was skipped just
                // above and leaves its point empty, while later heroes still use their own
                // indexes.
                GameObject go = BaseHeroCtrl.CreateFarmer((Farmer_Type)farmer.id, point);
                if (go != null)
                {
                    // Every hero created here gets scale 0.3, unlike UpdateHeros, which uses 0.38
                    // for every hero except hero 1.
                    go.transform.localScale = Vector3.one * 0.3f;
                    go.transform.parent = GameManager.ShareInstance.MPlyerPoint.transform;
                    BaseHeroCtrl hero = go.GetComponent<BaseHeroCtrl>();
                    hero.MCurrent_Farmer_Type = (Farmer_Type)farmer.id;
                    MonoSingleton<BoardData>.ShareInstance.Heros.Add(hero);
                    hero.MLevel = farmer.level;
                    hero.MName = farmer.name;
                    _heros.Add(farmer.id, hero);

                    if (farmer.type.Equals("物理"))
                    {
                        hero._attackType = Hero_AttackType_Type.E_Physic;
                    }
                    else
                    {
                        hero._attackType = Hero_AttackType_Type.E_Magic;
                    }

                    if (int.Parse(GameManager.ShareInstance.MHeroPoints[indexPoint].name) % 2 == 0)
                    {
                        go.transform.localRotation = Quaternion.Euler(0, 30, 0);
                    }
                    else
                    {
                        if (farmer.id == 6)
                        {
                            go.transform.localRotation = Quaternion.Euler(0, -80, 0);
                        }
                        else
                        {
                            go.transform.localRotation = Quaternion.Euler(0, -30, 0);
                        }
                    }
                    hero.SetState(Hero_State.E_Idle);
                }
            }
        }
    }
    // 初始化场景
    public void InitScene()
    {
        // The scene cycles through four themes and changes every five levels.
        // ((gateLevel-1)/5)%4+1 gives 1 for levels 1-5, 2 for 6-10, 4 for 16-20 and 1 again for
        // 21-25. The same value drives all three swaps, so bricks, items and cubes always match.
        ChangeBrickMaterial(((GameManager.MGameData.MPlayerInfo.gateLevel - 1) / 5) % 4 + 1);
        ChangeSceneItem(((GameManager.MGameData.MPlayerInfo.gateLevel - 1) / 5) % 4 + 1);
        ChangeCubeMaterial(((GameManager.MGameData.MPlayerInfo.gateLevel - 1) / 5) % 4 + 1);
    }
    // 改变背景灰色砖头材质
    public void ChangeBrickMaterial(int sceneType)
    {
        // Requires an active object named brick, because GameObject.Find does not see inactive
        // objects and returns null.
        Material mat = Resources.Load<Material>("Materials/Brick" + sceneType);
        GameObject bricks = GameObject.Find("brick");
        MeshRenderer[] mrs = bricks.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in mrs)
        {
            // sharedMaterial assigns the loaded asset to each renderer directly, so no
            // per-renderer copies are made.
            mr.sharedMaterial = mat;
        }
    }
    // 改变物体
    public void ChangeSceneItem(int sceneType)
    {
        // The same resource path holds both a prefab, whose MeshFilter supplies the new mesh, and
        // a material; Resources.Load<T> picks the asset of the requested type.
        GameObject sceneItem = Resources.Load<GameObject>("Materials/Item" + sceneType);
        MeshFilter mf = sceneItem.GetComponent<MeshFilter>();
        Material mat = Resources.Load<Material>("Materials/Item" + sceneType);
        GameObject oldSceneItem = GameObject.Find("sceneitem");
        MeshFilter[] mrs = oldSceneItem.GetComponentsInChildren<MeshFilter>();
        foreach (MeshFilter mr in mrs)
        {
            // Every MeshFilter under sceneitem gets the prefab's mesh, and its MeshRenderer gets
            // the matching material; each such child therefore also needs a MeshRenderer on the
            // same object.
            mr.mesh = mf.sharedMesh;
            mr.GetComponent<MeshRenderer>().material = mat;
        }
    }
    // 改变方块材质
    public void ChangeCubeMaterial(int sceneType)
    {
        Material mat = Resources.Load<Material>("Materials/Cube" + sceneType);
        // Same pattern as ChangeBrickMaterial, applied to the object named cube.
        GameObject cube = GameObject.Find("cube");
        MeshRenderer[] mrs = cube.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in mrs)
        {
            mr.sharedMaterial = mat;
        }
    }
    // 开始第一波僵尸
    public void InitZombieFirst()
    {
        // Spawning is held off while the level's values are computed; CreateZombieNormal at the
        // end releases it.
        MonoSingleton<BoardData>.ShareInstance._createStop = true;
        _state = Logic_State_Enum.E_Normal;
        int level = GameManager.MGameData.MPlayerInfo.gateLevel;
        // HP values come from the level's upgrade table, scaled by the GameInput factor. They are
        // multiplied as BigNumber and turned back into a base-10 BigInteger through ToIntString;
        // for example a table HP of 1000 and a factor of 0.8 give 800.
        UpgradeData ud = GameManager.MGameData.GetUpgradeDataByLevel(level);
        BigInteger zombieHp = ud.zombieHp;
        float hpSub = MonoSingleton<GameInput>.ShareInstance.GetSubZombieHp();
        BigNumber big1 = new BigNumber(zombieHp.ToString());
        BigNumber big2 = new BigNumber(hpSub.ToString());
        string str = (big1 * big2).ToIntString();
        MonoSingleton<BoardData>.ShareInstance._tempZombieHP = new BigInteger(str, 10);

        BigInteger bossHp = ud.bossHp;
        string str2 = (new BigNumber(bossHp.ToString()) * new BigNumber(hpSub.ToString())).ToIntString();
        MonoSingleton<BoardData>.ShareInstance._tempBossHP = new BigInteger(str2, 10);

        // Boss coin is twice the zombie coin, so a zombie coin of 15 gives a boss coin of 30.
        MonoSingleton<BoardData>.ShareInstance._tempZombieCoin = new BigInteger(new BigNumber(ud.zombieCoin.ToString()).ToIntString(), 10);
        MonoSingleton<BoardData>.ShareInstance._tempBossCoin = new BigInteger((new BigNumber(ud.zombieCoin.ToString()) * new BigNumber("2.0")).ToIntString(), 10);

        // The HP bar starts at the normal zombie HP, and the E_HP_Change message tells listeners
        // that HP values changed.
        MonoSingleton<BoardData>.ShareInstance._curHp = MonoSingleton<BoardData>.ShareInstance._tempZombieHP;
        MonoSingleton<BoardData>.ShareInstance._maxHp = new BigInteger(MonoSingleton<BoardData>.ShareInstance._curHp);
        Singleton<MessageManager>.ShareInstance.SendMessage(new MessageInfo(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), this));
        CreateZombieNormal();
    }
    // 刷怪
    private void CreateZombieNormal()
    {
        // Restarts a normal wave. The created count and spawn timer go to 0, so Update spawns on
        // its next frame once _createStop is cleared.
        MonoSingleton<BoardData>.ShareInstance._haveCreateEnemyCount = 0;
        _state = Logic_State_Enum.E_Normal;
        MonoSingleton<BoardData>.ShareInstance._currentTime = 0;
        MonoSingleton<BoardData>.ShareInstance._createStop = false;
    }

    // 刷boss
    private void CreateZombieBoss()
    {
        // Same reset for the boss phase; the boss itself is spawned by Update while _zBoss is
        // null. Any earlier warning effect is destroyed before a new one is loaded, so only one
        // exists at a time.
        MonoSingleton<BoardData>.ShareInstance._haveCreateEnemyCount = 0;
        _state = Logic_State_Enum.E_Boss;
        MonoSingleton<BoardData>.ShareInstance._currentTime = 0;
        MonoSingleton<BoardData>.ShareInstance._createStop = false;
        if (_bosswarning != null)
        {
            UnityEngine.Object.Destroy(_bosswarning);
        }
        _bosswarning = Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("Effects/UI/BossWarning", Vector3.zero) as GameObject;
        _bosswarning.name = "BossWarning";
    }
    void Update()
    {
        // 数据上传
        if (_state == Logic_State_Enum.E_Normal || _state == Logic_State_Enum.E_Boss)
        {
            // The upload timer runs only while fighting. Once it passes 20 seconds it resets to 0
            // whether or not an upload started, so a pending request just skips that turn.
            _updateTime += Time.deltaTime;
            if (_updateTime >= 20f)
            {
                if (!_isUpdateHttp)
                {
                    _isUpdateHttp = true;
                    HttpUpdate();
                }
                _updateTime = 0f;
            }
        }
        // Everything below is the spawner, which is paused while _createStop is set.
        if (MonoSingleton<BoardData>.ShareInstance._createStop)
        {
            return;
        }
        // 僵尸刷新
        MonoSingleton<BoardData>.ShareInstance._currentTime -= Time.deltaTime;
        // _currentTime counts down each frame, and the state branches below run only once it has
        // reached 0. Even the Wait countdown therefore starts only after the current spawn delay
        // has run out.
        if (MonoSingleton<BoardData>.ShareInstance._currentTime > 0)
        {
            return;
        }
        Vector3 point = GameManager.ShareInstance.MEndPointS[UnityEngine.Random.Range(0, GameManager.ShareInstance.MEndPointS.Length)].transform.position;
        // Normal state: one zombie per timer expiry until _oneBoCount have been created. After
        // that nothing more spawns, and DestoryZombie ends the wave once the list is empty.
        if (_state == Logic_State_Enum.E_Normal)
        {
            // 小怪刷新
            if (MonoSingleton<BoardData>.ShareInstance._haveCreateEnemyCount >= MonoSingleton<BoardData>.ShareInstance._oneBoCount)
            {
                // 流程转移到怪物死光的流程.
                return;
            }
            int level = GameManager.MGameData.MPlayerInfo.gateLevel;
            int zombieCount = MonoSingleton<BoardData>.ShareInstance.Zombies.Count;
            // At most _maxWindow zombies are alive at once. When the field is full, the timer
            // stays at 0 or below, so a spawn is retried every frame until a slot frees.
            if (zombieCount < MonoSingleton<BoardData>.ShareInstance._maxWindow)
            {
                // After a failed boss, _loopBoosBefore is true and the created count is not
                // increased. The count then never reaches _oneBoCount, so the wave keeps spawning
                // and DestoryZombie's wave-end test cannot pass until the flag is reset.
                if (!_loopBoosBefore)
                {
                    MonoSingleton<BoardData>.ShareInstance._haveCreateEnemyCount += 1;
                }
                // The next spawn delay is drawn at random between _minDura and _maxDura.
                MonoSingleton<BoardData>.ShareInstance._currentTime = UnityEngine.Random.Range(MonoSingleton<BoardData>.ShareInstance._minDura, MonoSingleton<BoardData>.ShareInstance._maxDura);
                GameObject newZombie = null;

                Pool_Type_Enum poolType = Pool_Type_Enum.E_Zombie1;
                int result = level % 13 + 1;
                // The pool type is drawn uniformly from E_Zombie1 to E_Zombie13, since the integer
                // Random.Range excludes 14. The enum member is found by parsing the built name, so
                // each of those thirteen members must exist.
                result = UnityEngine.Random.Range(1, 14);
                poolType = (Pool_Type_Enum)Enum.Parse(typeof(Pool_Type_Enum), "E_Zombie" + result);
                newZombie = GameObjectPool.ShareInstance.Create(poolType);
                newZombie.transform.parent = GameManager.ShareInstance.MEnemyRoot.transform;
                newZombie.transform.localScale = Vector3.one * 3f;
                Zombie zombie = newZombie.GetComponent<Zombie>();
                // Init receives the shared zombie HP and the created count at spawn time.
                zombie.Init(MonoSingleton<BoardData>.ShareInstance._tempZombieHP, poolType, MonoSingleton<BoardData>.ShareInstance._haveCreateEnemyCount);
                MonoSingleton<BoardData>.ShareInstance.Zombies.Add(newZombie.GetComponent<Zombie>());
                MainGameTitleManager.ShareInstance.UpdateHpTitle(zombie.zombieName);

            }
        }
        else if (_state == Logic_State_Enum.E_Boss)
        {
            // boss创建
            if (MonoSingleton<BoardData>.ShareInstance._zBoss == null)
            {
                // The boss spawns once per boss phase, while _zBoss is null. Its kind cycles
                // through 13 boss types, changing every five levels: gateLevel 15 gives 15/5=3 and
                // 3%13+1=4, so E_ZBoss4; level 70 gives 14%13+1=2.
                int level = GameManager.MGameData.MPlayerInfo.gateLevel;
                level = level / 5;
                int result = level % 13 + 1;
                Pool_Type_Enum poolType = (Pool_Type_Enum)Enum.Parse(typeof(Pool_Type_Enum), "E_ZBoss" + result);
                GameObject bossObj = GameObjectPool.ShareInstance.Create(poolType);
                bossObj.transform.parent = GameManager.ShareInstance.MEnemyRoot.transform;
                bossObj.transform.localScale = Vector3.one * 3f;
                MonoSingleton<BoardData>.ShareInstance._zBoss = bossObj.GetComponent<ZBoss>();
                // The boss starts at _maxHp, which DestoryZombie or DuressStartBoss set to the
                // scaled boss HP just before entering the boss state.
                MonoSingleton<BoardData>.ShareInstance._zBoss.Init(MonoSingleton<BoardData>.ShareInstance._maxHp, poolType);

                Singleton<MessageManager>.ShareInstance.SendMessage(new MessageInfo(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), this));
                MainGameTitleManager.ShareInstance.UpdateHpTitle(MonoSingleton<BoardData>.ShareInstance._zBoss.zombieName);
            }
        }
        else if (_state == Logic_State_Enum.E_Wait)
        {
            // In the Wait state, _tempcool counts down by frame time. Once it is at 0 or below,
            // the state saved by WaitChangeState returns and HP listeners are notified.
            if (MonoSingleton<BoardData>.ShareInstance._tempcool <= 0)
            {
                _state = _lastState;
                Singleton<MessageManager>.ShareInstance.SendMessage(new MessageInfo(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), this));
            }
            else
            {
                MonoSingleton<BoardData>.ShareInstance._tempcool -= Time.deltaTime;
            }
        }
    }

    #region
    /// <summary>
    /// Pauses the current phase for BoardData._cooldown seconds. The state before the pause is kept
    /// in _lastState, and Update restores it.
    /// </summary>
    public void WaitChangeState()
    {
        _lastState = _state;
        _state = Logic_State_Enum.E_Wait;
        MonoSingleton<BoardData>.ShareInstance._tempcool = MonoSingleton<BoardData>.ShareInstance._cooldown;
    }
    /// <summary>
    /// Same pause, with an explicit length in seconds.
    /// </summary>
    public void WaitChangeState(float time)
    {
        _lastState = _state;
        _state = Logic_State_Enum.E_Wait;
        MonoSingleton<BoardData>.ShareInstance._tempcool = time;
    }

    /// <summary>
    /// Returns the non-null zombie with the smallest _currentIndexEnemy. 999 is the starting bound,
    /// so zombies with an index of 999 or more are never chosen and null comes back when none
    /// qualify; on ties the earliest in the list wins.
    /// </summary>
    public Zombie GetNearSelfZombie()
    {
        int result = 999;
        Zombie selfZombie = null;
        for (int i = 0; i < MonoSingleton<BoardData>.ShareInstance.Zombies.Count; i++)
        {
            Zombie zombie = MonoSingleton<BoardData>.ShareInstance.Zombies[i];
            if (zombie != null)
            {
                if (zombie._currentIndexEnemy < result)
                {
                    result = zombie._currentIndexEnemy;
                    selfZombie = zombie;
                }
            }
        }
        return selfZombie;
    }
    public void DropMaterial(Vector3 point)
    {
        // 要处理掉落材料 以及一些特效 
        float dropRate = 0f;
        // The base drop chance, in percent, is piecewise by level, and each band has its own start
        // value and per-level slope. Levels below 5 get 0. For example level 40 gives 35 + 10*0.18
        // = 36.8, and from level 200 on the excess over 170 is capped at 30, so level 250 gives 20
        // + 30*0.05 = 21.5.
        int level = GameManager.MGameData.MPlayerInfo.gateLevel;
        if (level >= 5 && level < 30)
        {
            dropRate = 40f + (level - 5) * 0.02f;
        }
        else if (level >= 30 && level < 50)
        {
            dropRate = 35f + (level - 30) * 0.18f;
        }
        else if (level >= 50 && level < 70)
        {
            dropRate = 32f + (level - 50) * 0.15f;
        }
        else if (level >= 70 && level < 90)
        {
            dropRate = 30f + (level - 70) * 0.13f;
        }
        else if (level >= 90 && level < 110)
        {
            dropRate = 30f + (level - 90) * 0.12f;
        }
        else if (level >= 110 && level < 130)
        {
            dropRate = 26f + (level - 110) * 0.10f;
        }
        else if (level >= 130 && level < 150)
        {
            dropRate = 24f + (level - 130) * 0.09f;
        }
        else if (level >= 150 && level < 170)
        {
            dropRate = 22f + (level - 150) * 0.08f;
        }
        else if (level >= 170)
        {
            int sub = level - 170 >= 30 ? 30 : level - 170;
            dropRate = 20f + sub * 0.05f;
        }
        // 增加材料掉落技能树
        dropRate += GameManager.MGameData.GetMaterialDropSkillTree();
        // A boss kill overrides everything, including the skill-tree bonus, with a 100 percent
        // chance.
        if (_state == Logic_State_Enum.E_Boss)
        {
            dropRate = 100;
        }
        // Random.Range(0, 100f) returns a float from 0 to 100, so a chance of 100 or more always
        // drops.
        if (UnityEngine.Random.Range(0, 100f) <= dropRate)
        {
            GameObject bagGO = GameObjectPool.ShareInstance.Create(Pool_Type_Enum.E_Bag);
            BagDropCtrl bdc = bagGO.GetComponent<BagDropCtrl>();
            bagGO.transform.position = point;
            bdc.DropSelf();

            // A material id is drawn from 1 to 27, because the integer Range excludes 28; that
            // record must exist in MStMaterialDB.
            StMaterial st = MonoSingleton<DBManager>.ShareInstance.MStMaterialDB.GetObjectByID(UnityEngine.Random.Range(1, 28));

            // The player's stored entry for this material, or null if none is owned yet.
            DyMaterial dm = MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.GetDyMaterialByStID(st.id);
            // 增加物品
            int randCount = 0;
            // Boss drops give 3 to 10 items and normal drops give 1.
            if (_state == Logic_State_Enum.E_Boss)
            {
                randCount = UnityEngine.Random.Range(3, 11);
            }
            else
            {
                randCount = 1;
            }
            // A first-time material gets a fresh DyMaterial and shows the new-material effect. An
            // owned one has its count raised in place and shows the upgrade effect.
            if (dm == null)
            {
                dm = new DyMaterial();
                dm.st_id = st.id;
                dm.num = randCount;
                EffectItemGet.ShowItemGetEffect(EffectItemGet.DropType.NewMaterial, st.name, st.id, point, null, dm, randCount);
            }
            else
            {
                dm.num += randCount;
                EffectItemGet.ShowItemGetEffect(EffectItemGet.DropType.MaterialUpgrade, st.name, st.id, point, null, dm, randCount);
            }
            // The UI reminder is flagged after every successful drop.
            MainGameUIManager.ShareInstance.CanUIReminder();
        }
    }

    public void DropWeapon(Vector3 point)
    {
        // 依照当前层数获取掉落id列表
        int min = 0;
        int max = 0;
        // The level picks a band of 25 equipment ids. Below 1000 the band is always 1-25. In
        // 1000-1999, 2000-2499 and 2500-2999, a roll of 1 to 10 picks the lower band on 1-8 (80%)
        // and the next band on 9-10 (20%). From 3000 on the band is always 76-100, with max
        // exclusive.
        if (GameManager.MGameData.MPlayerInfo.gateLevel < 1000)
        {
            min = 1;
            max = 26;
        }
        else if (GameManager.MGameData.MPlayerInfo.gateLevel >= 1000 && GameManager.MGameData.MPlayerInfo.gateLevel < 2000)
        {
            int rate = UnityEngine.Random.Range(1, 11);
            if (rate <= 8)
            {
                min = 1;
                max = 26;
            }
            else
            {
                min = 26;
                max = 51;
            }
        }
        else if (GameManager.MGameData.MPlayerInfo.gateLevel >= 2000 && GameManager.MGameData.MPlayerInfo.gateLevel < 2500)
        {
            int rate = UnityEngine.Random.Range(1, 11);
            if (rate <= 8)
            {
                min = 26;
                max = 51;
            }
            else
            {
                min = 51;
                max = 76;
            }
        }
        else if (GameManager.MGameData.MPlayerInfo.gateLevel >= 2500 && GameManager.MGameData.MPlayerInfo.gateLevel < 3000)
        {
            int rate = UnityEngine.Random.Range(1, 11);
            if (rate <= 8)
            {
                min = 51;
                max = 76;
            }
            else
            {
                min = 76;
                max = 101;
            }
        }
        else
        {
            min = 76;
            max = 101;
        }
        // For example, at level 2200 a roll of 9 gives min 51 and max 76, so rand is an id from 51
        // to 75.
        int rand = UnityEngine.Random.Range(min, max);
        DebugEx.Log("掉落装备：" + rand);
        // 依照id列表随机一个装备
        StEquipment st = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(rand);
        // The chest is placed at a fixed world position under MEffectRoot3D, and the item effect
        // below appears at that same position.
        GameObject go = GameObjectPool.ShareInstance.Create(Pool_Type_Enum.E_Chest);
        go.transform.position = new Vector3(0, -5.686f, 12.616f);
        go.transform.parent = GameManager.ShareInstance.MEffectRoot3D.transform;
        ChestCtrl cc = go.GetComponent<ChestCtrl>();
        cc.DropChest();
        // 一定概率暴击获得最多6个
        int count = 0;
        // 计算掉落
        float rateCQ = GameManager.MGameData.GetEquipmentDropSkillTree();
        // rateCQ acts as a 0 to 1 probability. The roll range starts at 1e-07, so a rate of 0
        // never triggers. A hit yields 2 to 6 copies; otherwise the count is 1.
        if (UnityEngine.Random.Range(1e-07f, 1.0000001f) <= rateCQ)
        {
            // 暴怒了
            count = UnityEngine.Random.Range(2, 7);
        }
        else
        {
            count = 1;
        }
        // As with materials, a new equipment entry starts unequipped at level 1 with the rolled
        // count, and an owned one only gains the count.
        DyEquipment de = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetDyEquipmentByStID(st.id);
        if (de == null)
        {
            de = new DyEquipment();
            de.isequiped = false;
            de.level = 1;
            de.count = count;
            de.st_id = st.id;
            EffectItemGet.ShowItemGetEffect(EffectItemGet.DropType.NewEquipment, st.name, st.id, new Vector3(0, -5.686f, 12.616f), de, null, count);
        }
        else
        {
            // 容错
            de.count += count;
            EffectItemGet.ShowItemGetEffect(EffectItemGet.DropType.EquipmentUpgrade, st.name, st.id, new Vector3(0, -5.686f, 12.616f), de, null, count);
        }
    }

    /// <summary> 交给计时协程删除
    /// 
    /// </summary>
    public bool DestoryBoss()
    {
        // During the guide, at index 14 or lower, the level 15 boss is not removed. The guide
        // moves to step 15 instead, and false is returned without starting the removal coroutine.
        if (GuideManager.ShareInstance.GuideIndex <= 14)
        {
            if (GameManager.MGameData.MPlayerInfo.gateLevel == 15)
            {
                GuideManager.ShareInstance.SaveGuideIndex(15);
                GuideManager.ShareInstance.GuideShowNext();
                return false;
            }
        }
        // Decides whether the next zombie kill shows guide step 10, which happens only while the
        // guide index is at most 9 and the level is at most 5.
        if (GuideManager.ShareInstance.GuideIndex <= 9)
        {
            if (GameManager.MGameData.MPlayerInfo.gateLevel <= 5)
            {
                _needMaskCan = true;
            }
            else
            {
                _needMaskCan = false;
            }
        }
        else
        {
            _needMaskCan = false;
        }

        // Removal runs one second later in WaitBossDestory, started on CtripManager so it runs as
        // that object's coroutine. _zBoss must still be set here because its position is read now.
        CtripManager.ShareInstance.StartCoroutine(WaitBossDestory(1, MonoSingleton<BoardData>.ShareInstance._zBoss.transform.position));
        return true;
    }
    /// <summary> 通过短剑副本结束boss关卡
    /// 
    /// </summary>
    public void GoOnBossDestory()
    {
        // Does nothing without a live boss. Otherwise the warning is removed, WaitDead is called
        // on the boss, and the same one-second wrap-up as in DestoryBoss follows, without the
        // guide checks.
        if (MonoSingleton<BoardData>.ShareInstance._zBoss != null)
        {
            if (_bosswarning != null)
            {
                UnityEngine.Object.Destroy(_bosswarning);
                _bosswarning = null;
            }
            MonoSingleton<BoardData>.ShareInstance._zBoss.WaitDead();
            CtripManager.ShareInstance.StartCoroutine(WaitBossDestory(1f, MonoSingleton<BoardData>.ShareInstance._zBoss.transform.position));
        }
    }
    private IEnumerator WaitBossDestory(float time, Vector3 pos)
    {
        // 等待1s 执行以下种种操作
        yield return new WaitForSeconds(time);

        if (_bosswarning != null)
        {
            UnityEngine.Object.Destroy(_bosswarning);
            _bosswarning = null;
        }
        // Equipment drops only from Tags.DropWeaponLevel on, and materials from level 5 on, both
        // at the boss's last position.
        if (GameManager.MGameData.MPlayerInfo.gateLevel >= Tags.DropWeaponLevel)
        {
            DropWeapon(pos);
        }
        if (GameManager.MGameData.MPlayerInfo.gateLevel>=5)
        {
            DropMaterial(pos);
        }
        // 关卡数增加
        int level = GameManager.MGameData.MPlayerInfo.gateLevel;
        // Clears the kill counter and the failed-boss loop so the next level spawns a normal wave
        // that counts its zombies again.
        MainGameTitleManager.ShareInstance.ResetKillCount();
        _loopCount = 0;
        _loopBoosBefore = false;
        InitBossData();

        // UpdateGateLevel runs before CalcNextLevel, which reads gateLevel to look up the new
        // level's HP and coins. The log below still prints the old level from the local copy.
        GameManager.MGameData.UpdateGateLevel(level + 1);

        CalcNextLevel();
        MonoSingleton<BoardData>.ShareInstance._curHp = MonoSingleton<BoardData>.ShareInstance._tempZombieHP;
        MonoSingleton<BoardData>.ShareInstance._maxHp = new BigInteger(MonoSingleton<BoardData>.ShareInstance._curHp);
        DebugEx.Log("进入下一关:" + level);
        CreateZombieNormal();
        // _zBoss is cleared so the next boss phase spawns a fresh boss.
        _state = Logic_State_Enum.E_Normal;
        Singleton<MessageManager>.ShareInstance.SendMessage(new MessageInfo(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), this));
        MonoSingleton<BoardData>.ShareInstance._zBoss = null;

    }
    // 交给计时协程删除
    public void DestoryZombie(Zombie zombie)
    {
        // 进度推动大循环
        if (GuideManager.ShareInstance.GuideIndex < 2)
        {
            // The first kill always moves the guide to at least step 2.
            GuideManager.ShareInstance.SaveGuideIndex(2);
        }
        // At the guide's first zombie, spawning resumes at once: the state goes back to normal,
        // the timer to 0 and _createStop off.
        if (GuideManager.ShareInstance.GuideIndex == 2 && GuideManager.ShareInstance._firstZombie)
        {
            GuideManager.ShareInstance._firstZombie = false;
            GuideManager.ShareInstance.GuideShowNext();
            _state = Logic_State_Enum.E_Normal;
            MonoSingleton<BoardData>.ShareInstance._currentTime = 0f;
            MonoSingleton<BoardData>.ShareInstance._createStop = false;
        }
        // 判断箭头点击
        if (GameManager.MGameData.MPlayerInfo.skillpoint > 0 && GuideManager.ShareInstance.GuideIndex == 11)
        {
            // With unspent skill points at guide step 11, the guide advances to step 12.
            GuideManager.ShareInstance.SaveGuideIndex(12);
            GuideManager.ShareInstance.GuideShowNext();
        }
        if (_needMaskCan)
        {
            // Consumes the flag DestoryBoss set, so this fires at most once per set.
            GuideManager.ShareInstance.SaveGuideIndex(10);
            GuideManager.ShareInstance.GuideShowNext();
            _needMaskCan = false;
        }

        // Every kill from level 5 on rolls a material drop at the zombie's position.
        if (GameManager.MGameData.MPlayerInfo.gateLevel>=5)
        {
            DropMaterial(zombie.transform.position);
        }

        MainGameTitleManager.ShareInstance.AddKillOne();
        // The zombie is removed from the shared list before the wave-end test, so the last kill
        // sees a count of 0.
        MonoSingleton<BoardData>.ShareInstance.Zombies.Remove(zombie);
        // 砍完这一关
        if (MonoSingleton<BoardData>.ShareInstance._haveCreateEnemyCount >= MonoSingleton<BoardData>.ShareInstance._oneBoCount && MonoSingleton<BoardData>.ShareInstance.Zombies.Count == 0)
        {
            // The wave is over: all _oneBoCount zombies were created and none is alive.
            DebugEx.Log("本关卡小怪结束");
            // 判断进入下一个boss状态还是进入下一关
            int level = GameManager.MGameData.MPlayerInfo.gateLevel;
            // Three guide gates hold the player on the current level instead of advancing or
            // fighting the boss: guide below 9 from level 4, below 11 from level 6, and below 13
            // from level 11. For example, guide step 10 at level 7 matches the first test, so the
            // wave restarts on level 7 with the kill count reset.
            if ((GuideManager.ShareInstance.GuideIndex < 11 && level >= 6)
                || (GuideManager.ShareInstance.GuideIndex < 13 && level >= 11)
                || (GuideManager.ShareInstance.GuideIndex < 9 && level >= 4)
                )
            {
                MonoSingleton<BoardData>.ShareInstance._curHp = MonoSingleton<BoardData>.ShareInstance._tempZombieHP;
                MonoSingleton<BoardData>.ShareInstance._maxHp = new BigInteger(MonoSingleton<BoardData>.ShareInstance._curHp);
                MainGameTitleManager.ShareInstance.ResetKillCount();
                _loopCount = 0;
                _state = Logic_State_Enum.E_Normal;
                Singleton<MessageManager>.ShareInstance.SendMessage(new MessageInfo(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), this));
                CreateZombieNormal();
            }
            else if (level % 5 == 0)
            {
                DebugEx.Log("切换到boss关卡");
                // Every level divisible by 5 is a boss level.
                _state = Logic_State_Enum.E_Boss;
                InitBossData();
                DebugEx.Log("创建boss");
                // The boss HP factor is equipment _hpSub times (1 - artifact _hpSub), floored at
                // 0.1. For example 0.8 * (1 - 0.5) = 0.4, while 0.2 * (1 - 0.6) = 0.08 becomes
                // 0.1. The scaled boss HP becomes both the current and the maximum HP before
                // CreateZombieBoss starts the phase.
                float hpSub = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB._hpSub;
                hpSub *= 1 - MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB._hpSub;
                if (hpSub < 0.1f)
                {
                    hpSub = 0.1f;
                }
                DebugEx.Log("血量加成:" + hpSub);
                BigNumber big1 = new BigNumber(MonoSingleton<BoardData>.ShareInstance._tempBossHP.ToString() + ".0");
                BigNumber big2 = new BigNumber(hpSub.ToString());

                string result = (big1 * big2).ToIntString();
                BigInteger temp = new BigInteger(result, 10);
                MonoSingleton<BoardData>.ShareInstance._curHp = new BigInteger(temp);
                MonoSingleton<BoardData>.ShareInstance._maxHp = new BigInteger(temp);
                CreateZombieBoss();
            }
            else
            {
                // 关卡数增加
                MainGameTitleManager.ShareInstance.ResetKillCount();
                // Any other level advances directly, with the same steps as WaitBossDestory except
                // for the drops.
                _loopCount = 0;
                _loopBoosBefore = false;
                InitBossData();
                GameManager.MGameData.UpdateGateLevel(level + 1);
                CalcNextLevel();
                MonoSingleton<BoardData>.ShareInstance._curHp = MonoSingleton<BoardData>.ShareInstance._tempZombieHP;
                MonoSingleton<BoardData>.ShareInstance._maxHp = new BigInteger(MonoSingleton<BoardData>.ShareInstance._curHp);
                DebugEx.Log("进入下一关:" + level);
                CreateZombieNormal();
                _state = Logic_State_Enum.E_Normal;
                Singleton<MessageManager>.ShareInstance.SendMessage(new MessageInfo(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), this));
                MonoSingleton<BoardData>.ShareInstance._zBoss = null;
            }
        }
        else
        {
            // The wave is not over yet: the HP bar resets to the zombie HP and the spawner pauses
            // for the cooldown through WaitChangeState.
            MonoSingleton<BoardData>.ShareInstance._curHp = MonoSingleton<BoardData>.ShareInstance._tempZombieHP;
            MonoSingleton<BoardData>.ShareInstance._maxHp = new BigInteger(MonoSingleton<BoardData>.ShareInstance._curHp);
            WaitChangeState();
        }
    }

    private void InitBossData()
    {
        // Resets the failed-boss loop counter and refills the boss timer from _bossTime.
        _loopCount = 0;
        _tempBossTime = _bossTime;
    }
    // 计算下一关的hp和金币
    private void CalcNextLevel()
    {
        // Reads gateLevel after the caller has advanced it. The formulas match InitZombieFirst,
        // including a boss coin of twice the zombie coin.
        int level = GameManager.MGameData.MPlayerInfo.gateLevel;
        UpgradeData ud = GameManager.MGameData.GetUpgradeDataByLevel(level);
        BigInteger zombieHp = ud.zombieHp;
        float hpSub = MonoSingleton<GameInput>.ShareInstance.GetSubZombieHp();
        BigNumber big1 = new BigNumber(zombieHp.ToString());
        BigNumber big2 = new BigNumber(hpSub.ToString());
        string str = (big1 * big2).ToIntString();
        MonoSingleton<BoardData>.ShareInstance._tempZombieHP = new BigInteger(str, 10);

        BigInteger bossHp = ud.bossHp;
        string str2 = (new BigNumber(bossHp.ToString()) * new BigNumber(hpSub.ToString())).ToIntString();
        MonoSingleton<BoardData>.ShareInstance._tempBossHP = new BigInteger(str2, 10);

        MonoSingleton<BoardData>.ShareInstance._tempZombieCoin = new BigInteger(new BigNumber(ud.zombieCoin.ToString()).ToIntString(),10);
        MonoSingleton<BoardData>.ShareInstance._tempBossCoin = new BigInteger((new BigNumber(ud.zombieCoin.ToString()) * new BigNumber("2.0")).ToIntString(),10);
    }
    /// <summary> 失败几次退回普通关卡.boss关卡.
    /// 
    /// </summary>
    public void DuressOverBoss()
    {

        // Used when a boss attempt fails. The boss object goes back to its pool instead of being
        // destroyed, and the warning effect is removed.
        if (MonoSingleton<BoardData>.ShareInstance._zBoss != null)
        {
            GameObjectPool.ShareInstance.Destory(MonoSingleton<BoardData>.ShareInstance._zBoss._poolType, MonoSingleton<BoardData>.ShareInstance._zBoss.gameObject);
            MonoSingleton<BoardData>.ShareInstance._zBoss = null;
        }
        if (_bosswarning != null)
        {
            UnityEngine.Object.Destroy(_bosswarning);
            _bosswarning = null;
        }
        // Marks the level as looping after a failed boss; as shown in Update, spawns are then not
        // counted, so this normal wave does not end on its own.
        _loopCount = 1;
        _loopBoosBefore = true;
        _tempBossTime = _bossTime;

        DebugEx.Log("boss关卡失败结束");
        int level = GameManager.MGameData.MPlayerInfo.gateLevel;
        MonoSingleton<BoardData>.ShareInstance._curHp = MonoSingleton<BoardData>.ShareInstance._tempZombieHP;
        MonoSingleton<BoardData>.ShareInstance._maxHp = new BigInteger(MonoSingleton<BoardData>.ShareInstance._curHp);
        DebugEx.Log("进入Boss关:" + level);
        // CreateZombieNormal also sets the state back to normal.
        CreateZombieNormal();
        Singleton<MessageManager>.ShareInstance.SendMessage(new MessageInfo(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), this));

    }
    /// <summary> 强制boss关卡来一次
    /// 
    /// </summary>
    public void DuressStartBoss()
    {
        // 清空当前的僵尸
        int count = MonoSingleton<BoardData>.ShareInstance.Zombies.Count;
        // Every current zombie is told to destroy itself and the list is cleared afterwards, so
        // nothing from the normal wave remains when the boss spawns.
        for (int i = 0; i < count; i++)
        {
            Zombie z = MonoSingleton<BoardData>.ShareInstance.Zombies[i];
            if (z != null)
            {
                z.DestorySelf();
                i--;
                count--;
            }
        }
        MonoSingleton<BoardData>.ShareInstance.Zombies.Clear();
        _loopCount = 0;
        DebugEx.Log("创建boss");
        // Same boss HP scaling as in DestoryZombie. CreateZombieBoss sets the boss state, and
        // _loopBoosBefore is left as it is.
        float hpSub = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB._hpSub;
        hpSub *= 1 - MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB._hpSub;
        if (hpSub < 0.1f)
        {
            hpSub = 0.1f;
        }
        DebugEx.Log("血量加成:" + hpSub);
        BigNumber big1 = new BigNumber(MonoSingleton<BoardData>.ShareInstance._tempBossHP.ToString() + ".0");
        BigNumber big2 = new BigNumber(hpSub.ToString());

        string result = (big1 * big2).ToIntString();
        BigInteger temp = new BigInteger(result, 10);
        MonoSingleton<BoardData>.ShareInstance._curHp = new BigInteger(temp);
        MonoSingleton<BoardData>.ShareInstance._maxHp = new BigInteger(temp);
        CreateZombieBoss();
        Singleton<MessageManager>.ShareInstance.SendMessage(new MessageInfo(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), this));
    }
    #endregion

    /// <summary> 让一定范围内的敌人收到伤害 以target为基准点>=dis的怪物会弃之不顾..
    /// 
    /// </summary>
    /// <param name="target"></param>
    /// <param name="dis"></param>
    /// <param name="notIn"></param>
    /// <returns></returns>
    public List<Zombie> GetNearTargetZombies(GameObject target, float dis, GameObject notIn)
    {
        // Collects zombies within dis, inclusive, of target, skipping notIn and target itself.
        // Target's own Zombie component is then appended at the end, so target comes last; if
        // target has no Zombie component, a null entry is appended.
        List<Zombie> data = new List<Zombie>();
        if (target != null)
        {
            for (int i = 0; i < MonoSingleton<BoardData>.ShareInstance.Zombies.Count; i++)
            {
                Zombie z = MonoSingleton<BoardData>.ShareInstance.Zombies[i];
                if (z.gameObject == notIn)
                {
                    continue;
                }
                float d = Vector3.Distance(target.transform.position, z.gameObject.transform.position);
                if (z.gameObject != target)
                {
                    if (d <= dis)
                    {
                        data.Add(z);
                        continue;
                    }
                }
            }
        }

        data.Add(target.GetComponent<Zombie>());
        return data;
    }
    public List<Zombie> GetNearTargetZombies(float dis, Vector3 point)
    {
        // A plain radius query around a point: every zombie at distance dis or less, in list
        // order.
        List<Zombie> data = new List<Zombie>();
        for (int i = 0; i < MonoSingleton<BoardData>.ShareInstance.Zombies.Count; i++)
        {
            Zombie z = MonoSingleton<BoardData>.ShareInstance.Zombies[i];
            float d = Vector3.Distance(point, z.gameObject.transform.position);
            if (d <= dis)
            {
                data.Add(z);
            }
        }
        return data;
    }

    public List<Zombie> GetNearTargetZombies(GameObject target, float dis)
    {
        // Target's own Zombie goes first with distance 0, and each other zombie within dis is then
        // added together with its distance, keeping the two lists index-aligned.
        List<Zombie> data = new List<Zombie>();


        List<float> disArray = new List<float>();
        data.Add(target.GetComponent<Zombie>());
        disArray.Add(0f);


        if (target != null)
        {
            for (int i = 0; i < MonoSingleton<BoardData>.ShareInstance.Zombies.Count; i++)
            {
                Zombie z = MonoSingleton<BoardData>.ShareInstance.Zombies[i];
                float d = Vector3.Distance(target.transform.position, z.gameObject.transform.position);
                if (z.gameObject != target)
                {
                    if (d <= dis)
                    {
                        disArray.Add(d);
                        data.Add(z);
                        continue;
                    }
                }
            }
        }

        // 对一定范围内的敌人以距离为基准排序
        for (int j = 0; j < disArray.Count; j++)
        {
            // Bubble sort by distance that swaps both lists together. Only strictly greater
            // distances swap, so the target at 0 stays first and equal distances keep their order;
            // for example distances 0, 5, 2 become 0, 2, 5, with the zombies moved to match.
            for (int k = 0; k < disArray.Count - 1; k++)
            {
                if (disArray[k] > disArray[k + 1])
                {
                    // 那么交换位置
                    int j1 = k;
                    int j2 = k + 1;
                    float temp = disArray[j2];
                    disArray[j2] = disArray[j1];
                    disArray[j1] = temp;

                    Zombie zz = data[j2];
                    data[j2] = data[j1];
                    data[j1] = zz;
                }
            }
        }

        return data;
    }
    #region 英雄技能

    // 技能播放接口
    public void PlaySkill(StLeaderSkill stSkill, DyLeaderSkill dySkill)
    {
    }
    /// <summary>
    /// Deals the same damage to the boss in the boss state, or to every listed zombie in the normal
    /// state, and spawns a damage number at each hurt point. Other states do nothing.
    /// </summary>
    public void AttackAllEnemy(BigInteger damage)
    {
        // 对屏幕上的敌人造成伤害.
        if (_state == Logic_State_Enum.E_Boss)
        {
            if (MonoSingleton<BoardData>.ShareInstance._zBoss != null)
            {
                MonoSingleton<BoardData>.ShareInstance._zBoss.GetDamage(damage, Farmer_Type.Farmer_Type_None);
                Vector3 point = MonoSingleton<BoardData>.ShareInstance._zBoss.GetHurtPoint();
                GameObjectPool.ShareInstance.CreateFont(point, Font_Type_Enum.E_Nor, new BigNumber(damage.ToString()).ToHeString());

                if (MonoSingleton<BoardData>.ShareInstance.buffs.AutoClickGet)
                {
                    // With the auto-click buff active, each hit also drops coins: 1% of the boss
                    // coin value times the leader-skill multiplier, doubled by leader skill 6,
                    // with a minimum of 1. For example a boss coin of 500 and a multiplier of 2
                    // give 500 * 0.02 = 10 coins.
                    float btmp = 0.01f;
                    float sub = GameManager.MGameData.GetLeaderSkillAllUp();
                    btmp *= sub;
                    if (MonoSingleton<BoardData>.ShareInstance.buffs.IsClickLeaderSkill6)
                    {
                        btmp *= 2f;
                    }
                    BigInteger coin = new BigInteger((new BigNumber(MonoSingleton<BoardData>.ShareInstance._tempBossCoin.ToString() + ".0") * new BigNumber(btmp.ToString())).ToIntString(), 10);
                    if (coin == 0)
                    {
                        coin = new BigInteger(1);
                    }
                    MonoSingleton<BoardData>.ShareInstance._zBoss.DropCoin(coin);
                }
            }
        }
        else if (_state == Logic_State_Enum.E_Normal)
        {
            for (int i = 0; i < MonoSingleton<BoardData>.ShareInstance.Zombies.Count; i++)
            {
                Zombie z = MonoSingleton<BoardData>.ShareInstance.Zombies[i];
                z.GetDamage(damage, Farmer_Type.Farmer_Type_None);
                Vector3 point = z.GetHurtPoint();
                GameObjectPool.ShareInstance.CreateFont(point, Font_Type_Enum.E_Nor, new BigNumber(damage.ToString()).ToHeString());
                if (MonoSingleton<BoardData>.ShareInstance.buffs.AutoClickGet)
                {
                    // Same coin rule per zombie, based on the normal zombie coin value.
                    float btmp = 0.01f;
                    float sub = GameManager.MGameData.GetLeaderSkillAllUp();
                    btmp *= sub;
                    if (MonoSingleton<BoardData>.ShareInstance.buffs.IsClickLeaderSkill6)
                    {
                        btmp *= 2f;
                    }
                    BigInteger coin = new BigInteger((new BigNumber(MonoSingleton<BoardData>.ShareInstance._tempZombieCoin.ToString() + ".0") * new BigNumber(btmp.ToString())).ToIntString(), 10);
                    if (coin == 0)
                    {
                        coin = new BigInteger(1);
                    }
                    z.DropCoin(coin);
                }
            }
        }
    }
    #endregion

    /// <summary> 强行前往大层数的某个关卡
    /// 
    /// </summary>
    /// <param name="gateLevel"></param>
    public void DestoryGoToAnyGate(int gateLevel)
    {
        // Jumps straight to gateLevel. The sub-level resets to 0 and the player record is saved
        // before the field is cleared.
        GameManager.MGameData.MPlayerInfo.gateLevel = gateLevel;
        GameManager.MGameData.MPlayerInfo.minutiaLevel = 0;
        MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
        _state = Logic_State_Enum.E_Init;
        // 清理现场
        if (MonoSingleton<BoardData>.ShareInstance._zBoss != null)
        {
            // When a boss exists, only the boss is removed quickly and the zombie list is left
            // untouched. Otherwise every zombie is removed quickly and the list is cleared.
            MonoSingleton<BoardData>.ShareInstance._zBoss.DestorySelfQuick();
            MonoSingleton<BoardData>.ShareInstance._zBoss = null;
        }
        else
        {
            for (int i = 0; i < MonoSingleton<BoardData>.ShareInstance.Zombies.Count; i++)
            {
                MonoSingleton<BoardData>.ShareInstance.Zombies[i].DestorySelfQuick();
            }
            // 清理僵尸列表
            MonoSingleton<BoardData>.ShareInstance.Zombies.Clear();
        }
        // 按照第一关去初始化
        InitZombieFirst();
        // InitZombieFirst above has already computed the new level's values and restarted a normal
        // wave; the title UI is refreshed last.
        MainGameTitleManager.ShareInstance.UpdateUISelf();
    }

    #region 更新
    public void HttpUpdate()
    {
        // Uploads only for a player with a non-zero userId. Two POSTs are queued with the same
        // callbacks: handler 1 sends the full record to the login URL, and handler 2 adds floorNum
        // to save the rank level. Each request builds its own dictionary because dics2 gets an
        // extra key.
        if (Tags.MHttpPlayer.userId != 0)
        {
           
            Dictionary<string, string> dics = CreateSimpleHttpPlayer();
            HttpEvent he = new HttpEvent(URLCreate.LoginUrl, dics, Http_Send_Enum.E_Post, HttpAction, HttpTimeOutAction, HttpErrorAction, Tags.MHttpPlayer.userId, 1);
            MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(he);

            Dictionary<string, string> dics2 = CreateSimpleHttpPlayer();
            dics2.Add("floorNum", GameManager.MGameData.MPlayerInfo.gateLevel + "");
            HttpEvent he2 = new HttpEvent(URLCreate.SaveRankLevel, dics2, Http_Send_Enum.E_Post, HttpAction, HttpTimeOutAction, HttpErrorAction, Tags.MHttpPlayer.userId, 2);
            MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(he2);
        }
    }
    private void HttpAction(int handler, string str)
    {
        // Only handler 1 clears _isUpdateHttp, so the next periodic upload waits on the record
        // request alone; the rank request's result is just logged.
        if (handler == 1)
        {
            DebugEx.Log("一次数据提交:" + str);
            _isUpdateHttp = false;
        }
        else
        {
            DebugEx.Log("排行榜提交");
        }
    }
    private void HttpTimeOutAction(int handler)
    {
        // On timeout of the record request the flag is cleared, so a later timer tick retries;
        // rank-request failures are ignored.
        if (handler == 1)
        {
            _isUpdateHttp = false;
            //  上传失败,暂时不做任何处理
        }
    }
    private void HttpErrorAction(int handler)
    {
        // Same handling as the timeout callback.
        if (handler == 1)
        {
            _isUpdateHttp = false;
            //  上传失败,暂时不做任何处理
        }
    }
    /// <summary>
    /// Default record for a newly registered account, with the same keys as CreateSimpleHttpPlayer:
    /// level 1, sub-level 0, zero currencies, all four equipment slots empty as -1, and empty hero,
    /// artifact and equipment lists.
    /// </summary>
    public Dictionary<string, string> CreateRegisterHttpPlayer(string userName, string password)
    {
        string heroLevels = String.Empty;
        string artifactLevels = String.Empty;
        string equipment = string.Empty;

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("name", userName);
        dic.Add("password", password);
        
        dic.Add("bigLayer", "1");
        dic.Add("smallLayer", "0");
        dic.Add("layerNum", "0");
        dic.Add("gold", "0");
        dic.Add("diamonds", "0");
        dic.Add("artifactPoint", "0");
        dic.Add("heroLevel", heroLevels);
        dic.Add("equipment", "-1,-1,-1,-1");
        dic.Add("equipmentLv", equipment);
        dic.Add("heroDps", "0");
        dic.Add("leadDps", "23.0");
        dic.Add("crit", "0");
        dic.Add("regenerationTimes", "0");
        dic.Add("artifactLv", artifactLevels);
        dic.Add("duration", "0");
        return dic;
    }
    public Dictionary<string, string> CreateSimpleHttpPlayer()
    {

        string heroLevels = string.Empty;
        // heroLevel lists owned heroes as id|level|count joined by commas, skipping level 0, and
        // the trailing comma is cut off afterwards. For example heroes (1, level 3, count 1), (2,
        // level 0) and (4, level 5, count 2) give "1|3|1,4|5|2".
        List<DyFarmer> farmers = MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.GetObjects();
        if (farmers != null)
        {
            for (int i = 0; i < farmers.Count; i++)
            {
                // 只有等级不为0的才向服务器提交
                if (farmers[i].level != 0)
                {
                    // 获取id和等级数
                    int dyfarmerId = farmers[i].id;
                    int farmerLv = farmers[i].level;
                    int farmerCount = farmers[i].count;
                    heroLevels += dyfarmerId.ToString() + "|" + farmerLv.ToString() + "|" + farmerCount.ToString();
                    heroLevels += ",";
                }
            }
        }
        if (!string.IsNullOrEmpty(heroLevels))
        {
            heroLevels = heroLevels.Substring(0, heroLevels.Length - 1);
        }

        string artifactLevels = string.Empty;
        // artifactLv lists every artifact as st_id|level|unlockpoint, with commas only between
        // entries, so no trimming is needed.
        List<DyArtifact> artifacts = MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.GetObjects();
        if (artifacts != null)
        {
            for (int i = 0; i < artifacts.Count; i++)
            {
                // 获取id和等级数
                int artifactId = artifacts[i].st_id;
                int artifactLv = artifacts[i].level;
                int unlock = artifacts[i].unlockpoint;
                artifactLevels += artifactId.ToString() + "|" + artifactLv.ToString() + "|" + unlock.ToString();
                if (i != artifacts.Count - 1)
                {
                    artifactLevels += ",";
                }
            }
        }

        string equipments = string.Empty;
        // equipmentLv lists every owned equipment as st_id|level|count in the same style.
        List<DyEquipment> equip = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetObjects();
        if (equip != null)
        {
            for (int i = 0; i < equip.Count; i++)
            {
                // 获取id和等级数
                int equipId = equip[i].st_id;
                int equipLv = equip[i].level;
                int count = equip[i].count;
                equipments += equipId.ToString() + "|" + equipLv.ToString() + "|" + count.ToString();
                if (i != equip.Count - 1)
                {
                    equipments += ",";
                }
            }
        }

        // equipment holds the wearIndex of the weapon, wing, shoulder and armor slots in that
        // order, with -1 for an empty slot, e.g. "3,-1,-1,7". The light slot dressed by InitPlayer
        // is not included.
        string equipped = string.Empty;
        if (GameManager.MGameData.MPlayerInfo.curweaponid == 0)
        {
            equipped += "-1";
        }
        else
        {
            StEquipment st = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(GameManager.MGameData.MPlayerInfo.curweaponid);
            equipped += st.wearIndex + "";
        }
        equipped += ",";
        if (GameManager.MGameData.MPlayerInfo.curwingid == 0)
        {
            equipped += "-1";
        }
        else
        {
            StEquipment st = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(GameManager.MGameData.MPlayerInfo.curwingid);
            equipped += st.wearIndex + "";
        }
        equipped += ",";
        if (GameManager.MGameData.MPlayerInfo.curshoulderid == 0)
        {
            equipped += "-1";
        }
        else
        {
            StEquipment st = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(GameManager.MGameData.MPlayerInfo.curshoulderid);
            equipped += st.wearIndex + "";
        }
        equipped += ",";
        if (GameManager.MGameData.MPlayerInfo.curarmorid == 0)
        {
            equipped += "-1";
        }
        else
        {
            StEquipment st = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(GameManager.MGameData.MPlayerInfo.curarmorid);
            equipped += st.wearIndex + "";
        }

        // heroDps is sent as an integer string with ".0" appended. crit is the critical level
        // parsed to int, which throws if ToIntString yields a string that is not a valid int.
        string dps = GameManager.MGameData.GetAllHeroDps().ToIntString() + ".0";
        string clickValue = MonoSingleton<GameInput>.ShareInstance._tempClickValue.ToString();
        int criticalLv = int.Parse(MonoSingleton<GameInput>.ShareInstance._tempCriticalLv.ToIntString());

        Dictionary<string, string> dic = new Dictionary<string, string>();
        // The name and password from Tags.MHttpPlayer are sent with every record upload.
        dic.Add("name", Tags.MHttpPlayer.name);
        dic.Add("password", Tags.MHttpPlayer.password);


        dic.Add("bigLayer", GameManager.MGameData.MPlayerInfo.gateLevel + "");
        dic.Add("smallLayer", GameManager.MGameData.MPlayerInfo.minutiaLevel + "");
        // layerNum, regenerationTimes and duration are always sent as 0.
        dic.Add("layerNum", "0");
        dic.Add("gold", GameManager.MGameData.MPlayerInfo.coin.ToString());
        dic.Add("diamonds", GameManager.MGameData.MPlayerInfo.diamond.ToString());
        dic.Add("artifactPoint", GameManager.MGameData.MPlayerInfo.artifact.ToString());
        dic.Add("heroLevel", heroLevels);
        dic.Add("equipment", equipped);
        dic.Add("equipmentLv", equipments);
        dic.Add("heroDps", dps);
        dic.Add("leadDps", clickValue);
        dic.Add("crit", criticalLv.ToString());
        dic.Add("regenerationTimes", "0");
        dic.Add("artifactLv", artifactLevels);
        dic.Add("duration", "0");

        return dic;
    }

    

    #endregion
}

/*
 * Turns player taps and timed buffs into damage and coin drops, and caches the multipliers those
 * hits use. Update runs each frame. It returns early while a panel is open or GuManager is
 * running, fires auto-attack and skill ticks, passes a mouse press to Click, and times the
 * 30-second click buff. Click damages either the living boss or every zombie on the board, using
 * the cached _tempClickValue and _tempCriticalLv. An Update* refresh method must therefore run
 * after any upgrade before new values take effect. The Get* methods rebuild those multipliers from
 * equipment, artifact, can-buff, skill-tree, hero and daily-task data.
 */
using System.Collections.Generic;

using UnityEngine;



public class GameInput : MonoSingleton<GameInput> {



    /// <summary>
    /// Extra hero damage bonus granted by a tap. Update loads it from the skill tree on a mouse
    /// press and sets it back to 0 once buffTime runs out. Both hero attack calculations add it to
    /// their multiplier.
    /// </summary>
    public float clickHeroBuff;

    /// <summary>
    /// Seconds left on clickHeroBuff. It is reset to 30 on each qualifying press and reduced by
    /// Time.deltaTime every frame; only its comparison with zero matters.
    /// </summary>
    private float buffTime;



    /// <summary>
    /// Radius passed to GetNearTargetZombies by GetZombiesByMousePoint. It is serialized so it can
    /// be set in the Inspector.
    /// </summary>
    [SerializeField]

    private float _near = 10f;



    /// <summary>
    /// Cached click damage from GetAttack. Click multiplies it by the crit factors and
    /// Skill2AutoAttack by the leader skill factors. It is stale until UpdateSkillData or
    /// UpdateSimple(E_ClickAttack) runs.
    /// </summary>
    public BigNumber _tempClickValue = new BigNumber("0.0");



    /// <summary>
    /// Crit threshold in thousandths, which IsCri compares against a roll of 1 to 1000. A value of
    /// 150 gives a 15% crit chance.
    /// </summary>
    public BigNumber _tempCriticalLv = new BigNumber("0.0");

    /// <summary>
    /// Cached multiplier from GetExtraGold. It starts at 1 so it has no effect before the first
    /// refresh.
    /// </summary>
    public float _tempExtraGold = 1;

    public float _tempPhysicAttack = 0;

    public float _tempMagicAttack = 0;

    /// <summary>
    /// Cached pickup rate from GetPickUpCoinValue; it stays 0 until the first refresh.
    /// </summary>
    public float _pickupCoinValue = 0; //拾取金币倍率

    /// <summary>
    /// Extra skill duration from GetLifeTimeUp. Only UpdateSimple(E_SkillLifeTime) sets it.
    /// </summary>
    public float _addSkillTime = 0; //时间

    /// <summary>
    /// Hp factor from GetSubZombieHp, which keeps it between 0.5 and 1. Only
    /// UpdateSimple(E_SubZombieHp) refreshes it.
    /// </summary>
    public float _subZombieHp = 1;

    private Vector3 _screenV;





    /// <summary>
    /// Percent chance (0 to 100) that a tap's damage is multiplied by 10. Click compares it against
    /// Random.Range(0, 100). Only UpdateSimple(E_10Lv) sets it.
    /// </summary>
    public float _attack10Lv = 0;

    public float _coin10Lv = 0;



    // Use this for initialization

    void Start() {



    }





    /// <summary>
    /// Refreshes click damage, crit, extra gold, both hero multipliers and the pickup rate in one
    /// pass. It does not touch _subZombieHp, _addSkillTime, _attack10Lv or _coin10Lv; only
    /// UpdateSimple refreshes those.
    /// </summary>
    public void UpdateSkillData() {

        _tempClickValue = GetAttack();

        _tempCriticalLv = GetCritical();

        _tempExtraGold = GetExtraGold();

        _tempPhysicAttack = GetHeroPhysicsAttack();

        _tempMagicAttack = GetHeroMagicAttack();

        _pickupCoinValue = GetPickUpCoinValue();

    }



    /// <summary>
    /// Lighter refresh that recomputes only the two hero multipliers. These depend on clickHeroBuff
    /// and on whether the game is in the boss state when called.
    /// </summary>
    public void UpdateHeroData() {

        _tempPhysicAttack = GetHeroPhysicsAttack();

        _tempMagicAttack = GetHeroMagicAttack();

    }



    /// <summary>
    /// Refreshes the single cached value that matches the given type. A type outside the listed
    /// cases leaves every field unchanged.
    /// </summary>
    public void UpdateSimple(UpdateInput_Type_Enum type) {

        if (type == UpdateInput_Type_Enum.E_ClickAttack) {

            _tempClickValue = GetAttack();

        } else if (type == UpdateInput_Type_Enum.E_HeroAttack) {

            _tempPhysicAttack = GetHeroPhysicsAttack();

            _tempMagicAttack = GetHeroMagicAttack();

        } else if (type == UpdateInput_Type_Enum.E_ExtraGold) {

            _tempExtraGold = GetExtraGold();

        } else if (type == UpdateInput_Type_Enum.E_Critical) {

            _tempCriticalLv = GetCritical();

        } else if (type == UpdateInput_Type_Enum.E_PickupCoin) {

            _pickupCoinValue = GetPickUpCoinValue();

        } else if (type == UpdateInput_Type_Enum.E_SubZombieHp) {

            _subZombieHp = GetSubZombieHp();

        } else if (type == UpdateInput_Type_Enum.E_SkillLifeTime) {

            _addSkillTime = GetLifeTimeUp();

        } else if (type == UpdateInput_Type_Enum.E_10Lv) {

            _attack10Lv = DBManager.ShareInstance.MDyCanBuffDB.Get10Attack();

            _coin10Lv = DBManager.ShareInstance.MDyCanBuffDB.Get10Coin();

        }

    }





    // Update is called once per frame

    void Update() {

        // Nothing is processed while this panel flag is set: no input, no auto-attack, and no buff
        // timing, so buffTime also stops counting down.
        if (GameLogin3D.ShareInstance._isShowPanel) {

            return;

        }



        // GuManager may not exist. When it does and is in its run state, the frame is skipped in
        // the same way.
        if (GuManager.ShareInstance != null) {

            if (GuManager.ShareInstance._state == Gu_State_Enum.E_Run) {

                return;

            }

        }



        // Auto-attack fires Click(1) on frames divisible by 18 / AutoAttackSpeed. With a speed of
        // 2 the divisor is 9, so a skill tap lands every ninth frame.
        if (BoardData.ShareInstance.buffs.AutoAttack) {

            if (Time.frameCount % (18 / BoardData.ShareInstance.buffs.AutoAttackSpeed) == 0) {

                Click(1);

            }

        }



        // Runs before the mouse check, so skill damage ticks even on frames with no press.
        Skill2AutoAttack();



        //鼠标点击后的判断

        if (Input.GetMouseButtonDown(0)) {

            Click(0);

        } else {

            // On frames without a press the attack animation is turned off, except while
            // auto-attack is active, so the animation keeps playing between auto-attack clicks.
            if (!BoardData.ShareInstance.buffs.AutoAttack) {

                if (PlayerCtrl.ShareInstance != null) {

                    PlayerCtrl.ShareInstance.AnimeAttack(false);

                }

            }

        }



        // The same press also starts the click buff, but only when a GuideManager instance exists.
        // It closes that guide prompt, restarts the 30-second timer and reloads the buff from the
        // skill tree.
        if (Input.GetMouseButtonDown(0)) {

            if (GuideManager.ShareInstance != null) {

                GuideManager.ShareInstance.CloseIsShow80();

                buffTime = 30f;

                float f = GameManager.MGameData.GetClickAttackBuffSkillTree();

                if (f != clickHeroBuff) {

                    clickHeroBuff = f;

                    // The hero DPS display is refreshed only when the buff value actually changed
                    // and the sub-panel at index 2 is showing.
                    if (MainGameUIManager.ShareInstance.CurSubPanelIndex == 2) {

                        HeroUIManager.ShareInstance.UpdateDpsSelf();

                    }

                }

            }

        }



        // When the timer runs out the buff drops to 0. The same changed-value check means the
        // display refresh happens once rather than every frame.
        buffTime -= Time.deltaTime;

        if (buffTime <= 0) {

            float f = 0;

            if (f != clickHeroBuff) {

                clickHeroBuff = f;

                if (MainGameUIManager.ShareInstance.CurSubPanelIndex == 2) {

                    HeroUIManager.ShareInstance.UpdateDpsSelf();

                }

            }

        }

    }



    //技能的效果

    private void Skill2AutoAttack() {

        // While the buff is active, skill damage hits every enemy once every 10 frames. Damage =
        // cached click value × leader all-up × AttackLv × leader attack tree; for example, 1000 ×
        // 1.5 × 2 × 1.2 = 3600.
        if (BoardData.ShareInstance.buffs.AutoJumpAttackFont) {

            if (Time.frameCount % 10 == 0) {

                float f1 = GameManager.MGameData.GetLeaderSkillAllUp();

                f1 *= BoardData.ShareInstance.buffs.AttackLv; //技能伤害倍率

                float f2 = GameManager.MGameData.GetLeaderAttackSkillTree();

                f1 *= f2;//攻击倍率



                // The float factor becomes a BigNumber through its string form. The result becomes
                // a BigInteger through its integer string in base 10, the same conversion used for
                // every damage and coin value in this class.
                BigNumber b = _tempClickValue * new BigNumber(f1.ToString());

                GameLogin3D.ShareInstance.AttackAllEnemy(new BigInteger(b.ToIntString(), 10));

            }

        }

    }



    //点击的效果

    // 点击类型 0点击 1技能

    private void Click(int operateType) {

        // hasOpt gates everything below. A screen tap counts only inside the band from 43% to 84%
        // of screen height; on a 1920-pixel-high screen that is y from 825.6 to 1612.8. A skill
        // call always counts.
        bool hasOpt = false;

        if (operateType == 0) {

            Vector3 screenV = Input.mousePosition;

            if (screenV.y > Screen.height * 0.43f && screenV.y < Screen.height * 0.84f) {

                hasOpt = true;

                //add achieve

                AchievementUIManager.UpdateAchievementState(6, new BigInteger(1L));

            }

        } else if (operateType == 1) {

            hasOpt = true;

        }



        if (hasOpt) {

            // The boss branch needs the boss state, a boss object and positive hp. Otherwise the
            // normal state hits zombies, and any other state does nothing.
            if (GameLogin3D.ShareInstance._state == Logic_State_Enum.E_Boss && BoardData.ShareInstance._zBoss != null && BoardData.ShareInstance._zBoss.curHp > 0) { //如果boss还活着

                if (operateType == 0) {

                    //如果点击屏幕效果

                    GameObject go = Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("UI/MainGame/TapEffect1", Vector3.zero) as GameObject;

                    go.transform.parent = GameManager.ShareInstance.MEffectRoot.transform;

                    go.transform.localScale = Vector3.one * 5;

                    // Maps the cursor into effect-root local space. The offset from screen centre
                    // divided by half the screen size gives -1 to 1, which is scaled to ±540
                    // horizontally and ±960 vertically. For example, x = 810 on a 1080-wide screen
                    // gives (810 − 540) / 540 × 540 = 270.
                    go.transform.localPosition = new Vector3((Input.mousePosition.x - Screen.width / 2) / (Screen.width / 2) * 540, (Input.mousePosition.y - Screen.height / 2) / (Screen.height / 2) * 960, 0);

                } else {

                    //如果点击技能效果

                    GameObject go = Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("UI/MainGame/TapEffect1", Vector3.zero) as GameObject;

                    go.transform.parent = GameManager.ShareInstance.MEffectRoot.transform;

                    go.transform.localScale = Vector3.one * 5;

                    // Skill hits have no cursor position, so the effect is placed 300 units above
                    // the effect root's origin.
                    go.transform.localPosition = Vector3.up * 300;

                }



                if (PlayerCtrl.ShareInstance != null) {

                    PlayerCtrl.ShareInstance.AnimeAttack(true);

                }



                // The damage factor is 1, or 2 on a crit, then ×10 when the 0 to 100 roll is below
                // _attack10Lv. The two stack: with _attack10Lv = 5, about 5% of crits deal 20×.
                bool isCri = IsCri();

                float tempCriticalV = isCri ? 2 : 1;

                float f10 = UnityEngine.Random.Range(0f, 100f);

                if (f10 < _attack10Lv) {

                    tempCriticalV *= 10;

                }



                BigNumber hpBigNumber = _tempClickValue * new BigNumber(tempCriticalV.ToString());



                Vector3 fontVec = BoardData.ShareInstance._zBoss.GetHurtPoint();

                // The number shown is computed before GetDamage, so it shows the full hit even
                // when the boss has less hp left.
                GameObjectPool.ShareInstance.CreateFont(fontVec, (isCri ? Font_Type_Enum.E_Cri : Font_Type_Enum.E_Nor), hpBigNumber.ToHeString());



                if (isCri) {

                    CameraCtrl.ShareInstance.Shake(0.2f);

                }



                BoardData.ShareInstance._zBoss.GetDamage(new BigInteger(hpBigNumber.ToIntString(), 10), Farmer_Type.Farmer_Type_None);



                // Only real screen taps speed up the player; skill clicks do not.
                if (operateType == 0) {

                    if (PlayerCtrl.ShareInstance != null) {

                        PlayerCtrl.ShareInstance.AddSpeedOnce();

                    }

                }



                // GetClickCoinLv is a probability from 0 to 1. A tap that wins the roll drops one
                // boss coin value, whether or not the boss dies.
                float f = GameManager.MGameData.GetClickCoinLv();

                if (Random.Range(0f, 1f) <= f) {//如果打死后掉的概念是根据点击的概率

                    BigInteger bill = BoardData.ShareInstance._tempBossCoin;

                    BoardData.ShareInstance._zBoss.DropCoin(bill);

                }



                // While nonzero, the artifact bonus drop scales the boss coin value on every boss
                // tap. For example, 1000 coins × 0.5 drops 500.
                float equipCoinValue = DBManager.ShareInstance.MDyArtifactDB._bossCoinDrop;

                if (equipCoinValue != 0) {

                    BigInteger bill2 = new BigInteger((new BigNumber(BoardData.ShareInstance._tempBossCoin.ToString() + ".0") * new BigNumber(equipCoinValue.ToString())).ToIntString(), 10);

                    BoardData.ShareInstance._zBoss.DropCoin(bill2);

                }



                // AutoClickGet drops 1% of the boss coin value, scaled by leader skill, buff gold
                // level and artifact gold point. For example, 1000 × 0.01 × 2 × 1 × 1.5 = 30. A
                // result of 0 is raised to 1.
                if (BoardData.ShareInstance.buffs.AutoClickGet) {

                    float goldLv = 0.01f;

                    float leaderSkillUp = GameManager.MGameData.GetLeaderSkillAllUp();

                    float AutoGoldUp = DBManager.ShareInstance.MDyArtifactDB._goldpointValue;

                    goldLv = goldLv * leaderSkillUp * BoardData.ShareInstance.buffs.GoldLv * AutoGoldUp;

                    BigInteger bill3 = new BigInteger((new BigNumber(BoardData.ShareInstance._tempBossCoin.ToString() + ".0") * new BigNumber(goldLv.ToString())).ToIntString(), 10);



                    if (bill3 == 0) {

                        bill3 = 1;

                    }

                    BoardData.ShareInstance._zBoss.DropCoin(bill3);

                }



                // Rolls the artifact ×10 coin drop on the boss after every boss tap.
                TryDropTanLan(BoardData.ShareInstance._zBoss, null);



            } else if (GameLogin3D.ShareInstance._state == Logic_State_Enum.E_Normal) {

                if (operateType == 0) {

                    if (PlayerCtrl.ShareInstance != null) {

                        PlayerCtrl.ShareInstance.AddSpeedOnce();

                    }

                }



                if (PlayerCtrl.ShareInstance != null) {

                    PlayerCtrl.ShareInstance.AnimeAttack(true);

                }

                int type;

                // GetZombiesNew returns the board's whole zombie list whatever the ray hits, so
                // one tap damages every zombie on the board.
                List<Zombie> zombies = GetZombiesNew(out type);

                type = 0;

                if (type == 0) {

                    if (operateType == 0) {

                        //如果点击屏幕效果

                        GameObject go = Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("UI/MainGame/TapEffect1", Vector3.zero) as GameObject;

                        go.transform.parent = GameManager.ShareInstance.MEffectRoot.transform;

                        go.transform.localScale = Vector3.one * 5;

                        go.transform.localPosition = new Vector3((Input.mousePosition.x - Screen.width / 2) / (Screen.width / 2) * 540, (Input.mousePosition.y - Screen.height / 2) / (Screen.height / 2) * 960, 0);

                    } else {

                        //如果点击技能效果

                        GameObject go = Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("UI/MainGame/TapEffect1", Vector3.zero) as GameObject;

                        go.transform.parent = GameManager.ShareInstance.MEffectRoot.transform;

                        go.transform.localScale = Vector3.one * 5;

                        go.transform.localPosition = Vector3.up * 300;

                    }

                }

                // Each zombie gets its own coin roll and its own AutoClickGet drop. That drop is
                // 10% of the zombie coin value, with no artifact factor. Each zombie also gets its
                // own ×10 artifact roll, and an independent crit and ×10 roll, so each shows its
                // own damage number.
                for (int i = 0; i < zombies.Count; i++) {

                    float f = GameManager.MGameData.GetClickCoinLv();

                    if (Random.Range(0f, 1f) <= f) {

                        BigInteger bill = BoardData.ShareInstance._tempZombieCoin;

                        zombies[i].DropCoin(bill);

                    }

                    if (BoardData.ShareInstance.buffs.AutoClickGet) {

                        float goldLv = 0.1f;

                        float leaderSkillUp = GameManager.MGameData.GetLeaderSkillAllUp();

                        goldLv = goldLv * leaderSkillUp * BoardData.ShareInstance.buffs.GoldLv;

                        BigInteger bill = new BigInteger((new BigNumber(BoardData.ShareInstance._tempZombieCoin.ToString() + ".0") * new BigNumber(goldLv.ToString())).ToIntString(), 10);



                        if (bill == 0) {

                            bill = 1;

                        }

                        zombies[i].DropCoin(bill);

                        zombies[i].DropCoin(bill);

                    }



                    TryDropTanLan(null, zombies[i]);



                    //判断伤害伤害

                    bool isCri = IsCri();

                    float tempCriticalV = isCri ? 2 : 1;

                    float f10 = UnityEngine.Random.Range(0f, 100f);

                    if (f10 < _attack10Lv) {

                        tempCriticalV *= 10;

                    }

                    BigNumber tempClickValue = _tempClickValue * new BigNumber(tempCriticalV.ToString());



                    if (zombies[i] != null) {





                        Vector3 zomVec = zombies[i].GetHurtPoint(); //僵尸受伤害的点



                        // GetClickKillZombie is a percent chance. On success the damage is
                        // replaced by the zombie's current hp, so the hit exactly kills it and the
                        // floating number shows that hp.
                        float num = GameManager.MGameData.GetClickKillZombie();

                        if (num != 0) {

                            float ran = Random.Range(0f, 100f);

                            if (ran <= num) {

                                tempClickValue = new BigNumber(zombies[i].curHp.ToString());

                            }

                        }



                        zombies[i].GetDamage(new BigInteger(tempClickValue.ToIntString(), 10), Farmer_Type.Farmer_Type_None);



                        Vector3 v = zomVec;

                        if (GameObjectPool.ShareInstance != null) {

                            GameObjectPool.ShareInstance.CreateFont(v, (isCri ? Font_Type_Enum.E_Cri : Font_Type_Enum.E_Nor), tempClickValue.ToHeString());

                        }



                    }



                    // Shake is called once for each zombie that crits, so one tap can trigger it
                    // several times.
                    if (isCri) {

                        CameraCtrl.ShareInstance.Shake(0.2f);

                    }

                }

            }



        }

    }



    /// <summary>
    /// Casts a ray from the cursor and sets type to 0 for an Enemy hit or 1 for a Ground hit; it
    /// stays 0 when nothing is hit. The returned list is always the board's full zombie list.
    /// </summary>
    private List<Zombie> GetZombiesNew(out int type) {

        type = 0;

        Vector3 screenV = Input.mousePosition;

        Ray ray = Camera.main.ScreenPointToRay(screenV);

        RaycastHit hitInfo;



        if (Physics.Raycast(ray, out hitInfo)) {

            if (hitInfo.collider != null && hitInfo.collider.tag.Equals("Enemy")) {

                type = 0;

            } else if (hitInfo.collider != null && hitInfo.collider.tag.Equals("Ground")) {

                type = 1;

            }

        }

        return BoardData.ShareInstance.Zombies;

    }



    /// <summary>
    /// Sets type from the cursor raycast exactly as GetZombiesNew does, with no other effect.
    /// </summary>
    private void GetBossNew(out int type) {

        type = 0;

        Vector3 screenV = Input.mousePosition;

        Ray ray = Camera.main.ScreenPointToRay(screenV);

        RaycastHit hitInfo;



        if (Physics.Raycast(ray, out hitInfo)) {

            if (hitInfo.collider != null && hitInfo.collider.tag.Equals("Enemy")) {

                type = 0;

            } else if (hitInfo.collider != null && hitInfo.collider.tag.Equals("Ground")) {

                type = 1;

            }

        }

    }



    /// <summary>
    /// Collects zombies near the tap. An Enemy hit returns neighbours within _near of that zombie,
    /// with the hit zombie inserted first. A Ground hit returns zombies within _near of the hit
    /// point. Anything else returns an empty list. A Ground hit exactly at the world origin is
    /// treated as a miss, because Vector3.zero marks "no point".
    /// </summary>
    private List<Zombie> GetZombiesByMousePoint(out int type) {

        type = 0;

        BigNumber near = new BigNumber(_near.ToString());



        GameObject target = null;



        Vector3 screenV = Input.mousePosition;



        List<Zombie> zombies = new List<Zombie>();

        Vector3 targetScreenPos = Vector3.zero;



        Ray ray = Camera.main.ScreenPointToRay(screenV);

        RaycastHit hitInfo;



        if (Physics.Raycast(ray, out hitInfo)) {

            if (hitInfo.collider != null && hitInfo.collider.tag.Equals("Enemy")) {

                target = hitInfo.collider.gameObject;

                type = 0;

            } else if (hitInfo.collider != null && hitInfo.collider.tag.Equals("Ground")) {

                target = null;

                targetScreenPos = hitInfo.point;

                type = 1;

            }

        }



        if (target != null) {

            zombies = GameLogin3D.ShareInstance.GetNearTargetZombies(target, float.Parse(near.ToString()), target);

            //加入点击僵尸

            zombies.Insert(0, target.GetComponent<Zombie>());

        } else if (targetScreenPos != Vector3.zero) {

            zombies = GameLogin3D.ShareInstance.GetNearTargetZombies(float.Parse(near.ToString()), targetScreenPos);

        }



        return zombies;

    }



    /// <summary>
    /// Converts a world position to the UI camera's local space. It projects the point to screen
    /// space with the UI camera, sets depth to 0, unprojects it with the same camera, then
    /// expresses it relative to the camera transform.
    /// </summary>
    public Vector3 wordPos_to_uiPos(Vector3 wordPos) {

        Camera camera = GameManager.ShareInstance.MCameraUI;

        Vector3 v = camera.WorldToScreenPoint(wordPos);

        v = new Vector3(v.x, v.y, 0);

        Vector3 ret = camera.ScreenToWorldPoint(v);

        ret = camera.transform.InverseTransformPoint(ret);

        return ret;

    }



    //获取点击伤害

    private BigNumber GetAttack() {

        // The base value comes from the click-skill data at leader skill 1's level, falling back
        // to level 1 when there is no record. Element 1 of GetClickSkillValue's result is used.
        DyLeaderSkill dy = MonoSingleton<DBManager>.ShareInstance.MDyLeaderSkillDB.GetObjectByID(1);

        int id = dy == null ? 1 : dy.level;

        UpgradeSkillData uData = GameManager.MGameData.GetUpgradeSkillDataByLevel(id);



        BigInteger value = GameManager.MGameData.GetClickSkillValue(uData)[1];

        // The multiplier starts at 1 and collects additive bonuses; only the store buff at the end
        // multiplies. For example, AttackValue 0.5 plus hero 1 at level 100 (+2.2) gives 3.7,
        // which a store value of 2 doubles to 7.4.
        float tempclickdps = 1;



        BigNumber v1 = new BigNumber(value.ToString());

        DebugEx.Log("--------------点击伤害加成逻辑start:--------------");

        //技能加成

        DebugEx.Log(tempclickdps);

        if (BoardData.ShareInstance.buffs.AttackValue != 0) {

            float bffValue = float.Parse(BoardData.ShareInstance.buffs.AttackValue.ToString());

            tempclickdps += bffValue;

        }

        DebugEx.Log("主角技能加成: " + tempclickdps);

        //英雄【1】的被动技能加成,20级和100级都会增幅英雄1的伤害 ，下同

        BaseHeroCtrl zhu = GameLogin3D.ShareInstance.FindHero(1);

        if (zhu != null) {

            int level = zhu.MLevel;

            if (level >= 20) {

                tempclickdps += 1.1f;

            }

            if (level >= 100) {

                tempclickdps += 1.1f;

            }

        }

        DebugEx.Log("1号英雄被动加成: " + tempclickdps);



        //到达一定等级，增加被动技能

        //1-10号 10号英雄

        BaseHeroCtrl hero1 = GameLogin3D.ShareInstance.FindHero(10);

        if (hero1 != null) {

            int level = hero1.MLevel;

            if (level >= 20) {

                tempclickdps += 1.1f;

            }

        }

        DebugEx.Log("10号英雄被动加成: " + tempclickdps);



        //英雄【2】的被动技能加成,80级增幅

        BaseHeroCtrl hero = GameLogin3D.ShareInstance.FindHero(2);

        if (hero != null) {

            int level = hero.MLevel;

            if (level >= 80) {

                tempclickdps += 1.1f;

            }

        }

        DebugEx.Log("2号英雄被动加成: " + tempclickdps);



        //装备加成

        float clickAttackValue = DBManager.ShareInstance.MDyEquipmentDB._clickAttackValue;

        float allAttackValue = DBManager.ShareInstance.MDyEquipmentDB._allAttackValue;

        DebugEx.Log("装备点击伤害、所有伤害加成: " + clickAttackValue + " " + allAttackValue);



        //神器加成 矮子 单独计算 =====

        float artifactAttackValue = DBManager.ShareInstance.MDyArtifactDB._clickAttackValue;

        float artifactAllAttackValue = DBManager.ShareInstance.MDyArtifactDB._allAttackValue;

        DebugEx.Log("神器第二条属性点击伤害、所有伤害加成: " + artifactAttackValue + " " + artifactAllAttackValue);



        //神器加成伤害伤害 加成 矮子 单独计算 =====

        float artifactAllClickValue = DBManager.ShareInstance.MDyArtifactDB._allClickValue;

        float artifact27 = GameManager.MGameData.GetDamageArtifact27();

        float artifact28 = GameManager.MGameData.GetDamageArtifact28();

        DebugEx.Log("神器第一条属性点击伤害加成: " + artifactAllClickValue * (artifact27 * artifact28));



        // Equipment and artifact bonuses add together. Only the artifact click bonus is scaled, by
        // the product of artifacts 27 and 28.
        float attackV = clickAttackValue + allAttackValue + artifactAttackValue + artifactAllAttackValue + artifactAllClickValue * (artifact27 * artifact28);



        tempclickdps += attackV;

        DebugEx.Log("装备神器全部加成: " + tempclickdps);



        //3.3 罐头加成

        float v3 = DBManager.ShareInstance.MDyCanBuffDB.GetClickAttack();

        float effectValue = GameManager.MGameData.GetCanDoubleEffectSkillTree();



        // The can bonus is multiplied by the skill-tree can effect factor before being added, as
        // with every can bonus in this class.
        tempclickdps += v3 * effectValue;

        DebugEx.Log("罐头点击伤害加成: " + tempclickdps);



        float cansAttack = GameManager.MGameData.GetAllDpsBuffByCan();

        tempclickdps += cansAttack;

        DebugEx.Log("罐头所有伤害加成: " + tempclickdps);

        //3.4 日常任务



        if (DailyTaskUIManager.dailyTaskBuff3) {

            tempclickdps += 1.3f;

        }

        DebugEx.Log("日常任务加成: " + tempclickdps);

        //加入天赋技能加成

        float skillTreeV = CalcSkillTree();

        tempclickdps += skillTreeV;

        DebugEx.Log("天赋树加成: " + tempclickdps);

        // A store value of 1 has no effect and is skipped.
        if (BoardData.ShareInstance.buffs.StoreAttackValue != 1) {

            float bfvalue = float.Parse(BoardData.ShareInstance.buffs.StoreAttackValue.ToString());

            tempclickdps *= bfvalue;

        }

        DebugEx.Log("商店双倍伤害buff: " + tempclickdps);



        v1 *= new BigNumber(tempclickdps.ToString());

        DebugEx.Log("点击伤害加成:" + tempclickdps);

        DebugEx.Log("点击伤害:" + v1);

        DebugEx.Log("--------------点击伤害加成逻辑end:--------------");



        return v1;

    }



    /// <summary>
    /// Hero physical damage multiplier. It is 1 plus the skill tree, click buff, boss bonus,
    /// equipment and artifact sums, the can bonuses, the daily-task bonus of 1.5, and a
    /// duplicate-farmer bonus.
    /// </summary>
    public float GetHeroPhysicsAttack() {

        float heroAttackValue = DBManager.ShareInstance.MDyEquipmentDB._allHeroValue;

        float allAttackValue = DBManager.ShareInstance.MDyEquipmentDB._allAttackValue;

        float physicHeroAttack = DBManager.ShareInstance.MDyEquipmentDB._physicHeroValue;

        DebugEx.Log("---------------物理英雄加成逻辑start:--------------");
        DebugEx.Log("装备英雄伤害、所有伤害、物理英雄伤害: " + heroAttackValue + " " + allAttackValue + " " + physicHeroAttack);

        float physicAllHeroValue = DBManager.ShareInstance.MDyArtifactDB._allHeroValue;

        float physicAllAttackValue = DBManager.ShareInstance.MDyArtifactDB._allAttackValue;

        float physicHeroValue = DBManager.ShareInstance.MDyArtifactDB._physicHeroValue;

        DebugEx.Log("神器英雄伤害、所有伤害、物理英雄伤害: " + physicAllHeroValue + " " + physicAllAttackValue + " " + physicHeroValue);



        float heroTreeValue = GameManager.MGameData.GetHeroSkillTree();

        DebugEx.Log("天赋树: " + heroTreeValue);

        //3.2加入主角技能

        float physicHero = MonoSingleton<GameInput>.ShareInstance.clickHeroBuff;

        DebugEx.Log("主角技能: " + physicHero);



        float bossValue = 0;

        // The boss bonus counts only if the game is in the boss state at the time of the call. The
        // cached value therefore reflects the state at the last refresh.
        if (GameLogin3D.ShareInstance._state == Logic_State_Enum.E_Boss) {

            bossValue = GameManager.MGameData.GetDamageBossSkillTree();

        }

        DebugEx.Log("对Boss伤害加成: " + bossValue);



        float heroP = heroAttackValue + allAttackValue + physicHeroAttack + physicAllHeroValue + physicAllAttackValue + physicHeroValue;

        float v = 1f + heroTreeValue + physicHero;

        v += bossValue;

        v += heroP;

        DebugEx.Log("之前全部加成: " + v);

        //3.3 罐头加成

        float effectValue = GameManager.MGameData.GetCanDoubleEffectSkillTree();

        v += MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetClickHeroAttack() * effectValue;

        DebugEx.Log("罐头加成: " + v);

        //3.4 全部加成罐头



        float cansAttack = GameManager.MGameData.GetAllDpsBuffByCan();

        v += cansAttack;

        DebugEx.Log("罐头所有伤害加成: " + v);



        //3.4 日常任务



        if (DailyTaskUIManager.dailyTaskBuff4) {

            v += 1.5f;

        }

        DebugEx.Log("日常加成: " + v);



        //3.4 重复抽卡加成



        List<DyFarmer> data = MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.GetAllFarmers();

        // The duplicate bonus depends on list position. index / 10 + 1 gives the tier, worth
        // tier/100 per extra copy, except tier 4 (indices 30 to 39), which is worth 0.05. Indices
        // 0 to 9 give 0.01 and 10 to 19 give 0.02. A farmer at index 12 with count 4 adds 0.02 × 3
        // = 0.06.
        float addValue = 0;

        for (int i = 0; i < data.Count; i++) {

            int quality = i / 10 + 1;

            float value = quality == 4 ? 0.05f : (quality / 100f);

            if (data[i].count > 1) {

                addValue += (value * (data[i].count - 1));

            }

        }

        v += addValue;

        DebugEx.Log("重复抽卡加成: " + v);

        DebugEx.Log("--------------物理英雄加成逻辑end:--------------");
        return v;

    }



    /// <summary>
    /// Same formula as the physical multiplier, but it reads the magic hero fields from equipment
    /// and artifacts instead of the physical ones.
    /// </summary>
    public float GetHeroMagicAttack() {



        float heroAttackValue2 = DBManager.ShareInstance.MDyEquipmentDB._allHeroValue;

        float allAttackValue2 = DBManager.ShareInstance.MDyEquipmentDB._allAttackValue;

        float magicHeroAttack = DBManager.ShareInstance.MDyEquipmentDB._magicHeroValue;

        DebugEx.Log("--------------魔法英雄加成逻辑start:--------------");
        DebugEx.Log("装备英雄伤害、所有伤害、物理英雄伤害: " + heroAttackValue2 + " " + allAttackValue2 + " " + magicHeroAttack);



        float magicAllHeroValue = DBManager.ShareInstance.MDyArtifactDB._allHeroValue;

        float magicAllAttackValue = DBManager.ShareInstance.MDyArtifactDB._allAttackValue;

        float magicHeroValue = DBManager.ShareInstance.MDyArtifactDB._magicHeroValue;

        DebugEx.Log("神器英雄伤害、所有伤害、物理英雄伤害: " + magicAllHeroValue + " " + magicAllAttackValue + " " + magicHeroValue);



        float heroTreeValue = GameManager.MGameData.GetHeroSkillTree();

        DebugEx.Log("天赋树: " + heroTreeValue);

        float physicHero = MonoSingleton<GameInput>.ShareInstance.clickHeroBuff;

        DebugEx.Log("主角技能: " + physicHero);

        //如果是boss，加入boss技能树加成



        float bossValue = 0;

        if (GameLogin3D.ShareInstance._state == Logic_State_Enum.E_Boss) {

            bossValue = GameManager.MGameData.GetDamageBossSkillTree();

        }

        DebugEx.Log("对Boss伤害加成: " + bossValue);



        float heroM = heroAttackValue2 + allAttackValue2 + magicHeroAttack + magicAllHeroValue + magicAllAttackValue + magicHeroValue;

        float v = 1f + heroTreeValue + physicHero;

        v += bossValue;

        v += heroM;

        DebugEx.Log("之前全部加成: " + v);



        float effectValue = GameManager.MGameData.GetCanDoubleEffectSkillTree();

        v += MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetClickHeroAttack() * effectValue;

        DebugEx.Log("罐头加成: " + v);

        //3.4 全部加成罐头

        float cansAttack = GameManager.MGameData.GetAllDpsBuffByCan();

        v += cansAttack;

        DebugEx.Log("罐头所有伤害加成: " + v);



        //3.4 日常任务



        if (DailyTaskUIManager.dailyTaskBuff4) {

            v += 1.5f;

        }

        DebugEx.Log("日常加成: " + v);



        List<DyFarmer> data = MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.GetAllFarmers();

        float addValue = 0;

        for (int i = 0; i < data.Count; i++) {

            int quality = i / 10 + 1;

            float value = quality == 4 ? 0.05f : (quality / 100f);

            if (data[i].count > 1) {

                addValue += (value * (data[i].count - 1));

            }

        }

        v += addValue;

        DebugEx.Log("重复抽卡加成: " + v);

        DebugEx.Log("--------------魔法英雄加成逻辑end:--------------");
        return v;



    }



    /// <summary>
    /// The pickup rate is the product of the equipment, artifact and can (× effect) factors, so a
    /// zero in any of them gives 0. For example, 1.2 × 1.5 × 2 = 3.6.
    /// </summary>
    public float GetPickUpCoinValue() {

        float pickupCoinValue = DBManager.ShareInstance.MDyEquipmentDB._coinAddValue;

        float artifactCoinAddValue = DBManager.ShareInstance.MDyArtifactDB._coinAddValue;



        float effectValue = GameManager.MGameData.GetCanDoubleEffectSkillTree();

        float cans = MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetPickUpCoinValue() * effectValue;



        return pickupCoinValue * cans * artifactCoinAddValue;

    }



    /// <summary>
    /// Starts at 1 and subtracts the can reduction times the effect factor, with a floor of 0.5. A
    /// can value of 0.3 with effect 2 gives 1 − 0.6 = 0.4, which is raised to 0.5.
    /// </summary>
    public float GetSubZombieHp() {

        float value = 1;



        float effectValue = GameManager.MGameData.GetCanDoubleEffectSkillTree();

        float v3 = MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetSubZombieHP();



        value -= v3 * effectValue;

        if (value < 0.5f) {

            value = 0.5f;

        }

        return value;

    }



    //增加技能时间

    public float GetLifeTimeUp() {

        // Extra skill time is the can value times the effect factor, so a zero can value gives 0.
        float effectValue = GameManager.MGameData.GetCanDoubleEffectSkillTree();

        float lifeTimeV = MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetSkillLifeTimeValue();

        return lifeTimeV * effectValue;

    }



    //计算天赋树加成

    private float CalcSkillTree() {

        return GameManager.MGameData.GetClickSkillTree();

    }



    /// <summary>
    /// Crit chance in percent, summed from hero levels, equipment, artifacts, the can (× effect)
    /// and the skill tree. Hero 1 adds 10 at level 40; hero 2 adds 10 at level 60 and another 10 at
    /// level 100.
    /// </summary>
    private BigNumber GetCritical() {

        DebugEx.Log("--------------魔法英雄加成逻辑start:--------------");

        BigNumber v = new BigNumber("0.0");

        //英雄1增幅 到40级增幅。

        BaseHeroCtrl ctrl = GameLogin3D.ShareInstance.FindHero(1);

        if (ctrl != null) {

            int level = ctrl.MLevel;

            if (level >= 40) {

                v += new BigNumber("10.0");

            }

        }

        DebugEx.Log("英雄1加成:" + v);



        //英雄2增幅 到60级增幅。

        BaseHeroCtrl ctrl2 = GameLogin3D.ShareInstance.FindHero(2);

        if (ctrl2 != null) {

            int level = ctrl2.MLevel;

            if (level >= 60) {

                v += new BigNumber("10.0");

            }

            if (level >= 100) {

                v += new BigNumber("10.0");

            }

        }

        DebugEx.Log("英雄2加成:" + v);

        //装备增幅

        float initialC = DBManager.ShareInstance.MDyEquipmentDB._criticalValue;

        v += new BigNumber(initialC.ToString());

        DebugEx.Log("装备加成:" + v);



        //神器增幅

        float equipC = DBManager.ShareInstance.MDyArtifactDB._criticalValue;

        v += new BigNumber(equipC.ToString());

        DebugEx.Log("神器加成:" + v);

        //罐头增幅

        float effectValue = GameManager.MGameData.GetCanDoubleEffectSkillTree();

        float cV = MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetCriticalValue();

        // A zero can value is skipped rather than added.
        if (cV != 0) {

            v += new BigNumber((cV * effectValue).ToString());

        }

        DebugEx.Log("罐头加成:" + v);

        //天赋树增幅

        float skillTreeV = GameManager.MGameData.GetCriticalSkillTree();

        if (skillTreeV != 0) {

            v += new BigNumber(skillTreeV.ToString());

        }

        DebugEx.Log("天赋树加成:" + v);

        DebugEx.Log("暴击几率:" + v.ToHeString());

        // Converts percent to thousandths for IsCri's 1 to 1000 roll. For example, a total of 35
        // becomes 350, a 35% chance.
        v *= new BigNumber("10.0");

        DebugEx.Log("--------------暴击几率加成逻辑end:--------------");

        return v;

    }



    //额外加成 位置。额外金币 额外暴击 罐头幸运星。

    private float GetExtraGold() {

        // Starts at 1. The type-4 can's value multiplies it, doubled when skill tree node 25
        // exists, then both double-coin skill tree factors multiply it. For example, a can of 1.5
        // with node 25 gives 3, times 2 and 1 gives 6. Without a type-4 can only the skill tree
        // factors apply.
        float temp = 1;

        DyCanBuff dycb = MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetDyCanBuffByType(4);

        if (dycb != null) {

            StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID(dycb.st_id);

            if (MonoSingleton<DBManager>.ShareInstance.MDySkillTreeDB.GetDySkillTreeByStID(25) != null) {

                temp *= stCan.value * 2;

            } else {

                temp *= stCan.value;

            }

        }        //天赋树加成

        float goldSkill = GameManager.MGameData.GetDoubleCoinSkillTree();

        temp *= goldSkill;



        //加成[双倍金币2]小分支伤害伤害 加成

        float doubleCoinSkillTree2 = GameManager.MGameData.GetDoubleCoin2SkillTree();

        temp *= doubleCoinSkillTree2;

        DebugEx.Log("金币加成:" + temp.ToString());

        return temp;

    }



    private bool IsCri() {

        // Random.Range(int, int) excludes the upper bound, so the roll is 1 to 1000. Ties count as
        // crits, so a threshold of 1000 or more always crits and 0 never does.
        BigNumber temp = new BigNumber(Random.Range(1, 1001).ToString());

        if (temp.CompareTo(_tempCriticalLv) <= 0) {

            return true;

        }

        return false;

    }



    /// <summary>
    /// Absorbs a coin under the cursor when the ray's first hit has the Coin tag, the coin is
    /// marked for destroying, and it is not already moving.
    /// </summary>
    private void GetCoin() {

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hitInfo;

        if (Physics.Raycast(ray, out hitInfo)) {

            if (hitInfo.collider != null && hitInfo.collider.tag.Equals("Coin")) {

                CoinCtrl coin = hitInfo.collider.GetComponent<CoinCtrl>();

                if (coin.needDestroy && !coin.isMoving) {

                    coin.AbsorbCoin();

                }

            }

        }

    }





    /// <summary>
    /// The artifact _10lv value is a percent chance, rolled over 0 to 100.1. On success, ten times
    /// the current state's coin value drops on whichever argument is non-null. The boss or zombie
    /// coin value is chosen by game state, not by which argument was passed.
    /// </summary>
    private void TryDropTanLan(ZBoss boss, Zombie zombie) {

        float value = DBManager.ShareInstance.MDyArtifactDB._10lv;

        float random = Random.Range(0, 100.1f);

        if (random <= value) {

            BigInteger value2 = new BigInteger();

            if (GameLogin3D.ShareInstance._state == Logic_State_Enum.E_Boss) {

                value2 = BoardData.ShareInstance._tempBossCoin * 10;

            } else {

                value2 = BoardData.ShareInstance._tempZombieCoin * 10;

            }

            if (boss != null) {

                boss.DropCoin(value2);

            }

            if (zombie != null) {

                zombie.DropCoin(value2);

            }



        }

    }



}

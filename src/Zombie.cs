/*
 * Runs one pooled enemy on the board. Init or InitGuide resets hit points, position and fade,
 * plays the "Init" animation with a birth effect, and holds the zombie in E_Init until InitOver
 * switches it to the queued state. Update then alternates between waiting for a random time and
 * turning toward a nearby point for two seconds. GetDamage lowers hit points and, on death, drops
 * coins, starts a material fade that Update drives through Dead, and returns the object to the
 * pool after half a second.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;

public class Zombie : MonoBehaviour
{
    /// <summary>
    /// Current target point. Init sets it to the first end point; the idle branch of Update
    /// replaces it with points near firstP.
    /// </summary>
    private Vector3 endP = Vector3.zero;
    public int _currentIndexEnemy;
    private Animator _animator;
    private Zombie_Type current_Zombie_Type;
    public Pool_Type_Enum _poolType;
    private Zombie_State current_Zombie_State;
    public BigInteger curHp;
    public BigInteger maxHp;
    public string zombieName;

    private GameObject _center;
    private GameObject _hurt;
    private float _currentTime;
    private float _needTime;
    private Quaternion _needQua;

    private Zombie_State _needState;

    /// <summary>
    /// Home position. InitOver snaps back to it, and every wander target is picked 0.1 units from
    /// it.
    /// </summary>
    private Vector3 firstP = Vector3.zero;
    /// <summary>
    /// Looked up once under "GameObject/root" and cached. It carries the "move" bool and hurt
    /// trigger, apart from objAnime, which plays "Init".
    /// </summary>
    public Animator MAnimator
    {
        get
        {
            if (_animator == null)
            {
                _animator = transform.Find("GameObject/root").GetComponent<Animator>();
            }
            return _animator;
        }
    }
    public Zombie_Type Current_Zombie_Type
    {
        get
        {
            return this.current_Zombie_Type;
        }

        set
        {
            this.current_Zombie_Type = value;
        }
    }
    private Animator objAnime;
    private GameObject britheffect;

    /// <summary>
    /// Materials are gathered once per object, so later uses from the pool reuse the same list for
    /// fading.
    /// </summary>
    private void Awake()
    {
        InitDeadEffect();
    }
    /// <summary>
    /// Places the zombie at the first entry of MEndPointS and faces it along the line from
    /// MStartPoint to that point. The idle wait is drawn between _idleWaitMin and _idleWaitMax, and
    /// E_Idle is queued until InitOver runs.
    /// </summary>
    public void Init(BigInteger b, Pool_Type_Enum type, int currentIndexEnemy)
    {
        _currentIndexEnemy = currentIndexEnemy;
        _center = transform.Find("center").gameObject;
        _hurt = transform.Find("hurt").gameObject;
        curHp = new BigInteger(b);
        maxHp = new BigInteger(b);

        int currentEndPoint = 0;
        Vector3 p = GameManager.ShareInstance.MEndPointS[currentEndPoint].transform.position;
        endP = p;
        _currentTime = 0;
        _needTime = MonoSingleton<BoardData>.ShareInstance._walkTime;
        firstP = endP;
        _needQua = Quaternion.LookRotation(endP - GameManager.ShareInstance.MStartPoint.transform.position);
        _poolType = type;

        transform.position = endP;
        _currentTime = 0;
        _needTime = UnityEngine.Random.Range(MonoSingleton<BoardData>.ShareInstance._idleWaitMin, MonoSingleton<BoardData>.ShareInstance._idleWaitMax);
        transform.rotation = _needQua;
        ResetDeadEffect();
        current_Zombie_State = Zombie_State.E_Init;
        _needState = Zombie_State.E_Idle;

        PlayAnimeInit();
    }
    /// <summary>
    /// Spawns at the given point with no rotation change and queues E_Guide. Update has no
    /// behaviour for that state beyond the fade check, so the zombie stands still.
    /// </summary>
    public void InitGuide(BigInteger b, Pool_Type_Enum type, Vector3 point, int currentIndexEnemy)
    {
        _currentIndexEnemy = currentIndexEnemy;
        _center = transform.Find("center").gameObject;
        _hurt = transform.Find("hurt").gameObject;
        curHp = new BigInteger(b);
        maxHp = new BigInteger(b);
        this.transform.position = point;
        _currentTime = 0;
        _needTime = MonoSingleton<BoardData>.ShareInstance._walkTime;

        _poolType = type;
        firstP = transform.position;
        ResetDeadEffect();
        current_Zombie_State = Zombie_State.E_Init;
        _needState = Zombie_State.E_Guide;

        PlayAnimeInit();
    }
    /// <summary>
    /// Caches the animator on "GameObject" and the "britheffect" child on first use. InitOver later
    /// hides that effect, so it must run after this.
    /// </summary>
    void PlayAnimeInit()
    {
        if (objAnime == null)
        {
            objAnime = transform.Find("GameObject").GetComponent<Animator>();
        }
        objAnime.SetTrigger("Init");

        if (britheffect == null)
        {
            britheffect = transform.Find("britheffect").gameObject;
        }
        
        britheffect.SetActive(true);
    }
    /// <summary>
    /// Applies the queued state, then clears the queue back to E_Init so a repeated call cannot
    /// apply it again.
    /// </summary>
    public void InitOver()
    {
        britheffect.SetActive(false);
        current_Zombie_State = _needState;
        _needState = Zombie_State.E_Init;
        transform.position = firstP;
    }
    /// <summary>
    /// Returns true when the zombie is dead, whether earlier or by this hit. While GuideIndex is
    /// below 1 no damage is applied at all.
    /// </summary>
    public bool GetDamage(BigInteger damage, Farmer_Type farmerType)
    {
        if (GuideManager.ShareInstance.GuideIndex < 1)
        {
            return false;
        }
        if (current_Zombie_State == Zombie_State.E_Dead)
        {
            return true;
        }
        curHp -= damage;

        // Overkill is trimmed from the reported damage. With curHp 30 and damage 50, curHp becomes
        // -20 and 50 + (-20) = 30 is reported.
        if (curHp < 0)
        {
            damage += curHp;
        }
        MonoSingleton<GameListener>.ShareInstance.HitDamage(damage);
        if (farmerType == Farmer_Type.Farmer_Type_None)
        {
            MAnimator.SetTrigger("hurtTrigger");
        }
        else
        {
            Tools.ShowHitEffectByHero(farmerType, _center.transform.position);
        }
        if (curHp <= 0)
        {
            current_Zombie_State = Zombie_State.E_Dead;
            curHp = 0;
            MonoSingleton<GameListener>.ShareInstance.KillZombie((int) current_Zombie_Type, maxHp);
            // Coin multiplier: pickup value plus one, times ten with a _coin10Lv percent chance,
            // then times _tempExtraGold. With a pickup value of 0.5, no tenfold roll and extra
            // gold 2, t = 3.
            float t = MonoSingleton<GameInput>.ShareInstance._pickupCoinValue + 1;

            float r = UnityEngine.Random.Range(0.0f, 100.0f);

            if (r < MonoSingleton<GameInput>.ShareInstance._coin10Lv)
            {
                t *= 10;
            }

            t *= MonoSingleton<GameInput>.ShareInstance._tempExtraGold;

            // The zombie coin value is multiplied by t in BigNumber from string forms, then parsed
            // back as a base-10 integer string.
            var dropCoin = new BigInteger((new BigNumber(MonoSingleton<BoardData>.ShareInstance._tempZombieCoin.ToString()) * new BigNumber(t.ToString())).ToIntString(), 10);
            DropCoin(dropCoin);
            // The leader skill drops a second coin worth twice the first, or four times when
            // GetLeaderAttackSkillTree is not 1.
            if(MonoSingleton<BoardData>.ShareInstance.buffs.IsClickLeaderSkill4)
            {
                dropCoin = dropCoin * 2;
                float num = GameManager.MGameData.GetLeaderAttackSkillTree();
                if (num != 1f)
                {
                    dropCoin *= 2;
                }
                DropCoin(dropCoin);
            }

            objAnime.gameObject.transform.position = Vector3.zero;
            MonoSingleton<GameLogin3D>.ShareInstance.DestoryZombie(this);
            // StartCoroutine needs an active GameObject, so the fade and pool return happen only
            // while the object is still active.
            if (this.gameObject.activeSelf)
            {
                StartCoroutine(DestroySelfDelay());
            }
            // The integer Range excludes its upper bound, giving a 1 in 120 chance when no gift is
            // showing.
            if (!SpriteGift.isExist && UnityEngine.Random.Range(1, 121) == 1)
            {
                SpriteGift.ShowSpriteGift();
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Takes a coin from the pool, places it at the zombie and registers it with GameLogin3D.
    /// </summary>
    public void DropCoin(BigInteger value)
    {
        var coin = GameObjectPool.ShareInstance.Create(Pool_Type_Enum.E_Coin3DObj);

        coin.transform.position = this.transform.position;
        coin.GetComponent<CoinCtrl>().Init(value);

        MonoSingleton<GameLogin3D>.ShareInstance.AddCoin(coin);
    }
    /// <summary>
    /// Returns to the pool at once, with no coins, effects or fade.
    /// </summary>
    public void DestorySelfQuick()
    {
        current_Zombie_State = Zombie_State.E_Dead;
        curHp = 0;
        GameObjectPool.ShareInstance.Destory(_poolType, this.gameObject);
    }
    /// <summary>
    /// Unlike DestorySelfQuick, this removes the zombie from BoardData.Zombies and destroys the
    /// object instead of pooling it.
    /// </summary>
    public void DestorySelf()
    {
        current_Zombie_State = Zombie_State.E_Dead;
        curHp = 0;
        MonoSingleton<BoardData>.ShareInstance.Zombies.Remove(this);
        UnityEngine.GameObject.Destroy(this.gameObject);
    }
    public void ChangeIdle()
    {
        _currentTime = 0;
        _needTime = UnityEngine.Random.Range(MonoSingleton<BoardData>.ShareInstance._idleWaitMin, MonoSingleton<BoardData>.ShareInstance._idleWaitMax);
        current_Zombie_State = Zombie_State.E_Idle;
    }
    /// <summary>
    /// Dead runs every frame whatever the state, so the fade continues after the zombie leaves
    /// E_Move or E_Idle.
    /// </summary>
    private void Update()
    {
        if (current_Zombie_State == Zombie_State.E_Move)
        {
            MAnimator.SetBool("move", true);
            _currentTime += Time.deltaTime;
            // Only the rotation is eased toward _needQua, at a factor of deltaTime × 5; the "move"
            // bool drives the walk animation.
            transform.rotation = Quaternion.Lerp(transform.rotation, _needQua, Time.deltaTime * 5);
            if (_currentTime >= _needTime)
            {
                _currentTime = 0;
                _needTime = UnityEngine.Random.Range(MonoSingleton<BoardData>.ShareInstance._idleWaitMin, MonoSingleton<BoardData>.ShareInstance._idleWaitMax);
                current_Zombie_State = Zombie_State.E_Idle;
            }
        }
        else if (current_Zombie_State == Zombie_State.E_Idle)
        {
            MAnimator.SetBool("move", false);
            _currentTime += Time.deltaTime;
            if (_currentTime >= _needTime)
            {
                _currentTime = 0;
                // Tries up to 50 random directions, taking the first point whose downward ray hits
                // an object named "Ground". After 50 misses the last candidate is used anyway.
                int attempts = 0;
                while (true)
                {
                    Vector2 pp = UnityEngine.Random.insideUnitCircle.normalized;
                    endP = firstP + new Vector3(pp.x, 0, pp.y) * 0.1f;

                    RaycastHit hit;
                    bool r = Physics.Raycast(endP, Vector3.down, out hit);
                    if (r && hit.collider != null && hit.collider.gameObject.name.Equals("Ground"))
                    {
                        break;
                    }
                    attempts++;
                    if (attempts >= 50)
                    {
                        break;
                    }
                }
                // Keeps the target from having a greater z than home. With firstP.z 5 and a
                // candidate at 5.08, the target becomes 4.
                if (endP.z > firstP.z)
                {
                    endP.z = firstP.z - 1f;
                }
                _needTime = 2;
                current_Zombie_State = Zombie_State.E_Move;
                _needQua = Quaternion.LookRotation(endP - transform.position);
            }
        }
        else if (current_Zombie_State == Zombie_State.E_Guide)
        {
        }

        Dead();
    }

    /// <summary>
    /// Renderer.materials returns per-renderer instances, so alpha changes here affect only this
    /// zombie.
    /// </summary>
    public List<Material> materials = new List<Material>();
    bool isDeading;
    void InitDeadEffect()
    {
        Transform[] trans = this.gameObject.GetComponentsInChildren<Transform>();
        foreach (var i in trans)
        {
            SkinnedMeshRenderer smr = i.GetComponent<SkinnedMeshRenderer>();
            if (smr != null)
            {
                for (int j = 0; j < smr.materials.Length; j++)
                {
                    if (!materials.Contains(smr.materials[j]))
                    {
                        materials.Add(smr.materials[j]);
                    }
                }
            }
        }        
    }
    /// <summary>
    /// Restores full alpha and the fade rate so a pooled zombie reappears opaque.
    /// </summary>
    void ResetDeadEffect()
    {
        isDeading = false;
        rate = 1f;
        foreach (var j in materials)
        {
            j.SetFloat("_Alpha", 1);
        }

    }
    /// <summary>
    /// The death effect is created under the zombie and then moved to the effect root, so it stays
    /// when the zombie returns to the pool. The 0.5 s wait matches the fade in Dead.
    /// </summary>
    IEnumerator DestroySelfDelay()
    {
        isDeading = true;
        var soul = NGUITools.AddChild(GameManager.ShareInstance.MEffectRoot3D, Resources.Load<GameObject>("Effects/Zombie/Effect_Zombie_DeadSoul"));
        soul.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(() =>
        {
            MainGameTitleManager.ShareInstance.WaveAnimation();
        }));

        GameObject te = NGUITools.AddChild(this.gameObject, Resources.Load<GameObject>("Effects/Zombie/Effect_Zombie_Dead"));
        te.transform.parent = GameManager.ShareInstance.MEffectRoot3D.transform;
        te.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(0.5f);
        GameObjectPool.ShareInstance.Destory(_poolType, this.gameObject);
    }

    float rate = 1f;
    /// <summary>
    /// Alpha falls by 2 per second, from 1 to 0 in 0.5 s, then the fade stops.
    /// </summary>
    void Dead()
    {
        if (isDeading)
        {
            rate -= Time.deltaTime * 2;
            foreach (var i in materials)
            {
                i.SetFloat("_Alpha", rate);
            }
            if (rate <= 0f)
            {
                isDeading = false;
            }            
        }
    }
    /// <summary>
    /// Valid only after Init or InitGuide has found the "hurt" child.
    /// </summary>
    public Vector3 GetHurtPoint()
    {
        return _hurt.transform.position;
    }
}

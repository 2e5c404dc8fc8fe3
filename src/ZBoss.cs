/*
 * Runs a boss enemy in the main game. Init resets health and places the boss at the start point,
 * and Update waits 1.3 seconds before moving it along a Hermite curve to the end point, where it
 * turns idle. GetDamage subtracts health, reports the hit and plays a hurt clip or a hero hit
 * effect. On death it drops coins, notifies listeners and may start the delayed removal. Dying
 * sets isDeading, which makes Update fade the _Alpha of every collected material from 1 to 0 over
 * half a second. Init restores that alpha so a pooled boss can be reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ZBoss : MonoBehaviour {
    private Animator _animator;
    public Animator MAnimator
    {
        get
        {
            if (_animator == null)
            {
                // Looked up on the first access to "GameObject/root" and cached after that.
                _animator = transform.Find("GameObject/root").GetComponent<Animator>();
            }
            return _animator;
        }
    }
    public BigInteger curHp;
    public BigInteger maxHp;
    public string zombieName;

    public Pool_Type_Enum _poolType = Pool_Type_Enum.E_ZBoss1;
    private GameObject _center;
    private GameObject _hurt;
    void Awake() {
        _center = transform.Find("center").gameObject;
        _hurt = transform.Find("hurt").gameObject;
        InitDeadEffect();
    }

    private Vector3 startP = Vector3.zero;
    private Vector3 endP = Vector3.zero;

    private float _currentTime;
    private float _needTime;
    private Zombie_State current_Zombie_State;
    
    private Quaternion _needQua;
    private float _waitTime = 1.3f;

    /// <summary>
    /// Must run on each reuse from the pool: it resets health, position, facing, timers, the fade
    /// and the death flag. The facing is taken from MStartPoint toward the end point, not from
    /// BossStart.
    /// </summary>
    public void Init(BigInteger b, Pool_Type_Enum type)
    {
        curHp = new BigInteger(b);
        maxHp = new BigInteger(b);
        startP = GameManager.ShareInstance.BossStart.transform.position;
        endP = GameManager.ShareInstance.BossEnd.transform.position;
        transform.position = startP;
        current_Zombie_State = Zombie_State.E_Move;
        _poolType = type;
        _needQua = Quaternion.LookRotation(endP - GameManager.ShareInstance.MStartPoint.transform.position);
        transform.rotation = _needQua;
        ResetDeadEffect();
        transform.Find("britheffect").gameObject.SetActive(false);
        _currentTime = 0f;
        // The first walk lasts 1.8 seconds and begins after the 1.3 second wait.
        _needTime = 1.8f;
        _waitTime = 1.3f;
        isDeading = false;
    }

    public bool GetDamage(BigInteger damage, Farmer_Type farmerType)
    {
        // A boss that is already dead reports true without counting the hit again.
        if (current_Zombie_State == Zombie_State.E_Dead)
        {
            return true;
        }
        curHp = curHp - damage;
        // Trims overkill from the reported damage. Example: hp 30 hit for 50 leaves curHp at -20,
        // so damage becomes 30 and HitDamage receives only the health actually removed.
        if (curHp < 0)
        {
            damage += curHp;
        }

        MonoSingleton<GameListener>.ShareInstance.HitDamage(damage);

        //根据不同装备播放不同的受击动作
        if (farmerType == Farmer_Type.Farmer_Type_None)
        {
            // Taps (no hero) play the hurt clip; every other hero type plays its hit effect at the
            // center point.
            MAnimator.SetTrigger("hurtTrigger");
        }
        else
        { 
            Tools.ShowHitEffectByHero(farmerType,_center.transform.position);
        }
        if (curHp <= 0)
        {
            MonoSingleton<MusicProxyManager>.ShareInstance.PlayBossDead();
            current_Zombie_State = Zombie_State.E_Dead;
            isDeading = true;
            // Health is clamped at zero once the boss dies.
            curHp = 0;
            MonoSingleton<GameListener>.ShareInstance.KillBoss((int)_poolType, maxHp);

            // Coin multiplier = (_pickupCoinValue + 1), times 10 when a 0–100 roll falls below
            // _coin10Lv, then times _tempExtraGold. Example: 0.5 + 1 = 1.5, the roll hits, extra
            // gold 2 gives 30, which scales _tempBossCoin.
            float _tempAdd = MonoSingleton<GameInput>.ShareInstance._pickupCoinValue + 1;

            float _rate = Random.Range(0f, 100f);
            if (_rate < MonoSingleton<GameInput>.ShareInstance._coin10Lv)
            {
                _tempAdd = _tempAdd * 10f;                
            }

            _tempAdd = _tempAdd * MonoSingleton<GameInput>.ShareInstance._tempExtraGold;

            BigInteger _tempValue = new BigInteger((new BigNumber(MonoSingleton<BoardData>.ShareInstance._tempBossCoin.ToString()) * new BigNumber(_tempAdd.ToString())).ToIntString(),10);

            DropCoin(_tempValue);
            // With leader skill 4 active, a second drop is paid at double the value, or four times
            // when the skill tree value is not 1. Example: 30 becomes 60 or 120.
            if(MonoSingleton<BoardData>.ShareInstance.buffs.IsClickLeaderSkill4)
            {
                _tempValue = _tempValue * 2;

                float _extra = GameManager.MGameData.GetLeaderAttackSkillTree();
                if (_extra != 1)
                {
                    _tempValue = _tempValue * 2;
                }

                DropCoin(_tempValue);
            }

            // The delayed removal starts only when DestoryBoss reports true.
            bool _isFind = MonoSingleton<GameLogin3D>.ShareInstance.DestoryBoss();
            if(_isFind)
            {
                WaitDead();
            }

            // Reward SpriteGift

            if (!SpriteGift.isExist && Random.Range(1, 121) == 1 )
            {
                SpriteGift.ShowSpriteGift();
            } 

            return true;
        }
        // Returns true when the boss dies or was already dead, and false while it is still alive.
        return false;
    }

    public void WaitDead()
    {
        StartCoroutine(DestroySelfDelay());
    }

    public void DropCoin(BigInteger value)
    {
        GameObject _tempCoin = GameObjectPool.ShareInstance.Create(Pool_Type_Enum.E_Coin3DObj);
        _tempCoin.transform.position = transform.position;
        _tempCoin.GetComponent<CoinCtrl>().Init(value);
        
        MonoSingleton<GameLogin3D>.ShareInstance.AddCoin(_tempCoin);
    }

    /// <summary>
    /// Removes the boss at once, with no coins, effects or fade.
    /// </summary>
    public void DestorySelfQuick()
    {
        current_Zombie_State = Zombie_State.E_Dead;
        curHp = 0;
        GameObjectPool.ShareInstance.Destory(_poolType, this.gameObject);
    }

    void Update() {
        // Dead runs every frame, including during the start wait, so the fade proceeds
        // independently of movement.
        Dead();
        _waitTime -= Time.deltaTime;
        if (_waitTime > 0)
        {
            return;
        }


        // While fading, the boss neither moves nor changes its move animation.
        if (!isDeading)
        {
            if (current_Zombie_State == Zombie_State.E_Idle)
            {
                MAnimator.SetBool("move", false);
            }
            else if (current_Zombie_State == Zombie_State.E_Dead)
            {

            }
            else
            {
                MAnimator.SetBool("move", true);

                _currentTime += Time.deltaTime;

                // The curve parameter runs from 0 to 1 as _currentTime approaches _needTime. On
                // arrival the timer resets, a random idle duration is drawn and the state becomes
                // idle.
                Vector3 _curPos = Tools.HermiteVector3(startP, endP, _currentTime / _needTime);

                transform.position = _curPos;

                transform.rotation = Quaternion.Lerp(transform.rotation, _needQua, Time.deltaTime * 5f);
                if (_currentTime >= _needTime)
                {
                    _currentTime = 0f;
                    _needTime = Random.Range(MonoSingleton<BoardData>.ShareInstance._idleWaitMin, MonoSingleton<BoardData>.ShareInstance._idleWaitMax);
                    current_Zombie_State = Zombie_State.E_Idle;
                }
            }
        }


    }

    /// <summary>
    /// Filled once in Awake from every SkinnedMeshRenderer, skipping duplicates. Renderer.materials
    /// returns per-renderer instances, so the fade changes only this boss.
    /// </summary>
    List<Material> materials = new List<Material>();
    private void InitDeadEffect()
    {
        var items = transform.GetComponentsInChildren<Transform>();
        foreach (var item in items)
        {
            var _tempSkin = item.GetComponent<SkinnedMeshRenderer>();
            if (_tempSkin != null)
            {
                for (int i = 0; i < _tempSkin.materials.Length; i++)
                {
                    if (!materials.Contains(_tempSkin.materials[i]))
                    {
                        materials.Add(_tempSkin.materials[i]);
                    }
                }
            }
        }
    }
    private void ResetDeadEffect()
    {
        isDeading = false;
        rate = 1f;
        foreach (var item in materials)
        {
            item.SetFloat("_Alpha", 1f);
        }
    }
    /// <summary>
    /// Spawns the soul effect, whose tween end triggers the wave animation. It then adds the death
    /// effect under this boss and moves it to the effect root, so the effect outlives the boss's
    /// return to the pool after 0.75 seconds.
    /// </summary>
    public IEnumerator DestroySelfDelay()
    {
        isDeading = true;
        GameObject _deadSoul = NGUITools.AddChild(GameManager.ShareInstance.MEffectRoot3D, UnityEngine.Resources.Load<GameObject>("Effects/Zombie/Effect_Zombie_DeadSoul"));

        _deadSoul.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(() =>
        {
            MainGameTitleManager.ShareInstance.WaveAnimation();
        }));

        {
            GameObject _temp = NGUITools.AddChild(this.gameObject, UnityEngine.Resources.Load<GameObject>("Effects/Zombie/Effect_Zombie_Dead"));
            _temp.transform.parent = GameManager.ShareInstance.MEffectRoot3D.transform;
            _temp.transform.localScale = Vector3.one;
            yield return new WaitForSeconds(0.75f);
        }
        GameObjectPool.ShareInstance.Destory(_poolType, this.gameObject);
    }
    public bool isDeading = false;
    float rate = 1f;
    /// <summary>
    /// Lowers the alpha by 2 per second, so the fade goes from 1 to 0 in about 0.5 seconds, and
    /// then clears isDeading.
    /// </summary>
    private void Dead()
    {
        if (isDeading)
        {
            rate -= Time.deltaTime * 2f;

            foreach (var item in materials)
            {
                item.SetFloat("_Alpha", rate);
            }

            if (rate <= 0)
            {
                isDeading = false;
            }
        }
    }

    public Vector3 GetHurtPoint()
    {
        return _hurt.transform.position;
    }
}

/*
 * Runs the boss in PK mode. Init sets health, places the boss at the PK start point facing the end
 * point, and starts a walk lasting BoardData._walkTime seconds along a Hermite curve. At the end
 * of the walk Update switches it to idle. Damage plays the hurt trigger and the PkManager shake,
 * then subtracts health unless the boss is already dead, clamping at zero and marking it dead on
 * the way down.
 */
using UnityEngine;

public class ZBossPK : MonoBehaviour {
    private ZBossPK_State_Enum _state;
    private Animator _animator;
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
    public BigInteger curHp;
    public BigInteger maxHp;

    public Pool_Type_Enum _poolType = Pool_Type_Enum.E_ZBoss1;
    private GameObject _center;
    void Awake()
    {
        _center = transform.Find("center").gameObject;
    }
    /// <summary>
    /// Must run before Update moves the boss, because it sets the endpoints, the timers and the
    /// move state.
    /// </summary>
    public void Init(BigInteger hp, Pool_Type_Enum type)
    {
        curHp = new BigInteger(hp);
        maxHp = new BigInteger(hp);
        _currentTime = 0f;
        _needTime = MonoSingleton<BoardData>.ShareInstance._walkTime;
        startP = PkManager.ShareInstance.BossStart.transform.position;
        endP = PkManager.ShareInstance.BossEnd.transform.position;
        transform.position = startP;

        _needQua = Quaternion.LookRotation(endP - startP);
        _poolType = type;
        transform.rotation = _needQua;
        _state = ZBossPK_State_Enum.E_Move;
    }

    private Vector3 startP = Vector3.zero;
    private Vector3 endP = Vector3.zero;

    private float _currentTime;
    private float _needTime;

    private Quaternion _needQua;
    void Update()
    {
        if (_state == ZBossPK_State_Enum.E_Idle)
        {
            MAnimator.SetBool("move", false);
        }
        else if (_state== ZBossPK_State_Enum.E_Move)
        {
            MAnimator.SetBool("move", true);

            _currentTime += Time.deltaTime;

            // The ratio grows from 0 to 1 over the walk. For example, with _walkTime 2 the boss is
            // at the curve's midpoint parameter after 1 second.
            Vector3 _curPos = Tools.HermiteVector3(startP, endP, _currentTime / _needTime);

            transform.position = _curPos;

            transform.rotation = Quaternion.Lerp(transform.rotation, _needQua, Time.deltaTime * 5f);
            // After arriving, the state becomes idle and a random duration is drawn from the
            // board's idle range.
            if (_currentTime >= _needTime)
            {
                _currentTime = 0f;
                _needTime = Random.Range(MonoSingleton<BoardData>.ShareInstance._idleWaitMin, MonoSingleton<BoardData>.ShareInstance._idleWaitMax);
                _state = ZBossPK_State_Enum.E_Idle;
            }
        }
    }

    /// <summary>
    /// The hurt animation and shake play before the dead check, so hits on a dead boss still
    /// animate but leave health unchanged.
    /// </summary>
    public void Damage(BigInteger damage)
    {
        MAnimator.SetTrigger("hurtTrigger");
        PkManager.ShareInstance.BeHurt(); //被打身体抖一下
        if (_state == ZBossPK_State_Enum.E_Dead)
        {
            return;
        }
        curHp = curHp - damage;
        if (curHp < 0)
        {
            damage += curHp;
        }
        
        
        // Health is clamped at zero and the state becomes dead, so later hits stop lowering it.
        if (curHp <= 0)
        {
            _state = ZBossPK_State_Enum.E_Dead;
            curHp = 0;
        }
    }
}

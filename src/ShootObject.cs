/*
 * Moves a pooled projectile toward a target and applies its damage on arrival. Init stores the
 * target, the damage (scaled by the board's HeroAttack buff when that is nonzero), the hero type
 * and the pool type. Update homes on a point 0.5 units above the target each frame and calls
 * CalcDamage once the target's z is at or below the projectile's. CalcDamage hits the first board
 * zombie, any ZBoss or ZBossPK on the target, shows the number for PK hits, and returns the object
 * to the pool. A coroutine started in Awake also returns it to the pool after _desTime seconds.
 */
using UnityEngine;
using System.Collections;

public class ShootObject : MonoBehaviour {
    public Vector3 _lastDir;
    private GameObject _target;
    private BigInteger _damage;
    private Farmer_Type _farmerType;
    public GameObject _from;
    private Pool_Type_Enum _poolType = Pool_Type_Enum.E_BallAce;

    private float _speed = 3f;
    public Font_Type_Enum _fontType = Font_Type_Enum.E_Nor;
    public float _desTime = 2.5f;
    private void Awake()
    {
        // _desTime is read at this point, so changing it later does not affect this timer.
        StartCoroutine(DestorySelf(_desTime));
    }
    private IEnumerator DestorySelf(float time)
    {

        //自杀
        yield return new WaitForSeconds(time);


        GameObjectPool.ShareInstance.Destory(_poolType, this.gameObject);

    }

    

    public void Init(int type, GameObject target, BigInteger damage, Farmer_Type farmerType,int maxCount, Pool_Type_Enum poolType)
    {
        _target = target;
        // A HeroAttack value of 0 counts as no buff. Otherwise the damage is multiplied, for
        // example 95 × 3 = 285.
        if (MonoSingleton<BoardData>.ShareInstance.buffs.HeroAttack != 0)
        {
            _damage = damage * MonoSingleton<BoardData>.ShareInstance.buffs.HeroAttack;
        }
        else
        {
            _damage = damage;
        }
       
        _farmerType = farmerType;
        _poolType = poolType;
    }

    void Update()
    {

        // With no target, the projectile keeps flying along the last direction and never calls
        // CalcDamage, so only the timer removes it.
        if (_target != null)
        {
            Vector3 _targetPos = _target.transform.position + new Vector3(0f, 0.5f, 0f);
            Vector3 _toDir= (_targetPos - transform.position).normalized;
            transform.position = transform.position + _toDir * _speed * Time.deltaTime;
            _lastDir = _toDir;
            if ((_targetPos - transform.position).magnitude > 0.001f)
            {
                Quaternion _quaternion = Quaternion.LookRotation(_targetPos - transform.position);
                transform.rotation = _quaternion;
            }
        }
        else
        {
            transform.position = transform.position + _lastDir * _speed * Time.deltaTime;
        }
        if (_target != null)
        {
            // Arrival is judged on the z axis alone, not on distance to the target.
            if (_target.transform.position.z <= transform.position.z)
            {
                CalcDamage();
            }
        }
    }

    private void CalcDamage()
    {
        // Any exception from the zombie hit is logged and swallowed, so the boss damage below
        // still runs.
        try
        {
            if (MonoSingleton<BoardData>.ShareInstance.Zombies.Count != 0 && MonoSingleton<BoardData>.ShareInstance.Zombies[0] != null)
            {
                MonoSingleton<BoardData>.ShareInstance.Zombies[0].GetDamage(_damage, _farmerType);
            }
        }
        catch (System.Exception ex)
        {
            DebugEx.Log(ex.ToString() + "1234");
        }

        ZBoss _zBoss = _target.GetComponent<ZBoss>();
        if (_zBoss != null)
        {
            _zBoss.GetDamage(_damage, _farmerType);
        }
        ZBossPK _zBossPK = _target.GetComponent<ZBossPK>();
		if (_zBossPK != null) {
			_zBossPK.Damage (_damage);

			// Only a source named "1" or "2" produces a number, placed beside _hero1 or _hero2.
			// Any other name shows nothing.
			if (_from.name.Equals ("1")) {
				GameObjectPool.ShareInstance.CreateFont (
					PkManager.ShareInstance._hero1.transform.position + new Vector3 (0.5f, 0.8f, 0), this._fontType, new BigNumber (_damage.ToString ()).ToHeString ());
			} else if (_from.name.Equals ("2")) {
				GameObjectPool.ShareInstance.CreateFont (
					PkManager.ShareInstance._hero2.transform.position + new Vector3 (-0.5f, 0.8f, 0), this._fontType, new BigNumber (_damage.ToString ()).ToHeString ());
			}
		}


        // Goes back to the pool when the object is active and a pool exists. Otherwise it is
        // destroyed outright.
        if(this.gameObject != null && this.gameObject.activeSelf && GameObjectPool.ShareInstance != null)
        {
            GameObjectPool.ShareInstance.Destory(_poolType, this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}

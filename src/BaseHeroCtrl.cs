/*
 * Runs an automatic attacker. Update counts down an idle timer, picks the boss or the nearest
 * zombie as the target, and fires the "attack" animation trigger. AttackCallback then spawns a
 * pooled projectile at the "center" child. AttackCallbackOver ends the attack and restarts the
 * idle timer. The value set through MCurrent_Farmer_Type chooses the projectile pool, and its
 * parity sets the projectile's first Init argument and the spawn rotation. Damage is the farmer's
 * attack stat scaled by the current physical or magic multiplier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaseHeroCtrl : MonoBehaviour {

	GameObject _center;
	protected GameObject target;
	Animator _animator;
	
    public Hero_AttackType_Type _attackType;

	public Animator MAnimator {
		get {
			// Looked up once and cached, so the "root" child must exist before the first access.
			if (_animator == null) {
				_animator = transform.Find("root").GetComponent<Animator>();
			}
			return _animator;
		}
	}
	
	/// <summary>
	/// _tempTime counts down while idle, and _waitIdleTime is the value it is reset to after each
	/// finished attack.
	/// </summary>
	float _tempTime;
	[SerializeField]private float _waitIdleTime=1;
	
	Pool_Type_Enum _ballPoolType = Pool_Type_Enum.E_BallAce;
	
	/// <summary>
	/// Zeroing _tempTime makes the next idle Update try to attack at once, as long as the game
	/// state allows it.
	/// </summary>
	public void SetIdleTime(float time)
	{
		_waitIdleTime=time;
		_tempTime=0;
	}
	
	int _level = 1;
		
	public int MLevel {
		get { return _level;}
		set{ _level = value;}
	}

	string _name = string.Empty;
		
	public string MName {
		get {return _name;}
		set{_name = value;}
	}


	Farmer_Type current_Farmer_Type;
	public Farmer_Type MCurrent_Farmer_Type {
		get{ return current_Farmer_Type;}
		set{ 
			current_Farmer_Type = value;
		   // Only the last decimal digit chooses the pool. For example, type 23 gives 3, which is
		   // E_BallSakuragi, and digit 0 falls through to E_BallNaruto.
		   int typeNumber = (int)current_Farmer_Type;
		   if (typeNumber % 10 == 1) {
			   _ballPoolType = Pool_Type_Enum.E_BallLuffy;
		   }else if (typeNumber % 10 == 2) {
			   _ballPoolType = Pool_Type_Enum.E_BallSuperMan;
		   }else if (typeNumber % 10 == 3) {
			   _ballPoolType = Pool_Type_Enum.E_BallSakuragi;
		   }else if (typeNumber % 10 == 4) {
			   _ballPoolType = Pool_Type_Enum.E_BallOnePunchMan;
		   }else if (typeNumber % 10 == 5) {
			   _ballPoolType = Pool_Type_Enum.E_BallGaren;
		   }else if (typeNumber % 10 == 6) {
			   _ballPoolType = Pool_Type_Enum.E_BallAce;
		   }else if (typeNumber % 10 == 7) {
			   _ballPoolType = Pool_Type_Enum.E_BallTurkey;
		   }else if (typeNumber % 10 == 8) {
			   _ballPoolType = Pool_Type_Enum.E_BallOutman;
		   }
		   else if (typeNumber % 10 == 9) {
			   _ballPoolType = Pool_Type_Enum.E_BallRyoma;
		   }
		   else{
			   _ballPoolType = Pool_Type_Enum.E_BallNaruto;
		   }
		}
	}
	
    /// <summary>
    /// Stops DoAttack and Update from starting a new attack until AttackCallbackOver clears it.
    /// </summary>
    private bool _isAttack = false;

	private Hero_State _heroState = Hero_State.E_Idle;

	public void SetState(Hero_State s) {
		_heroState = s;
	}
    protected List<GameObject> targets = new List<GameObject>();

	private static Vector3 _left = new Vector3(0, 120, 0);
	private static Vector3 _right = new Vector3(0, -120, 0);

	/// <summary>
	/// Builds the prefab path from the numeric type, so type 12 loads "Farmer/hero12". Even types
	/// are turned to -120 degrees of yaw and odd types to +120.
	/// </summary>
	public static GameObject CreateFarmer(Farmer_Type farmerType,Vector3 point) {
        int typeNumber = (int)farmerType;
        string path = "Farmer/hero" + typeNumber;
        GameObject farmer = ResourceManager.ShareInstance.LoadSyncInstantiate(path, point) as GameObject;
		farmer.transform.parent = GameManager.ShareInstance.MFarmerRoot.transform;
		farmer.transform.localScale = Vector3.one;
        if (typeNumber % 2 == 0) {
			farmer.transform.rotation = Quaternion.Euler(_right);
		}else {
			farmer.transform.rotation = Quaternion.Euler(_left);
		}
		return farmer;
	}

	void Awake() {
		_center = transform.Find("center").gameObject;
	}

	void Update() {
		if (_heroState == Hero_State.E_Idle) {
			_tempTime -= Time.deltaTime;
			// Once the timer runs out, the hero attacks only in Boss state while the boss has HP
			// left, or in Normal state. Otherwise it stays idle with the timer spent and checks
			// again every frame.
			if (_tempTime <= 0) {
				if (MonoSingleton<GameLogin3D>.ShareInstance._state == Logic_State_Enum.E_Boss && MonoSingleton<BoardData>.ShareInstance._zBoss.curHp > 0) {
					_heroState = Hero_State.E_Attack;
				}else if (MonoSingleton<GameLogin3D>.ShareInstance._state == Logic_State_Enum.E_Normal) {
					_heroState = Hero_State.E_Attack;
				}
			}
		}
		else if (_heroState == Hero_State.E_Attack) {
			if (_isAttack) {
				return;	
			}
			// In Boss state the target is always the boss. Otherwise target changes only when a
			// zombie is found, so it keeps its previous value when none is returned.
			if (MonoSingleton<GameLogin3D>.ShareInstance._state == Logic_State_Enum.E_Boss) {
				target = MonoSingleton<BoardData>.ShareInstance._zBoss.gameObject;
			}else {
				Zombie z = MonoSingleton<GameLogin3D>.ShareInstance.GetNearSelfZombie();
				if (z != null) {
					target = z.gameObject;
				}
			}
			if (target == null) {
				// With no target the hero goes back to idle without resetting the timer, so it
				// retries on the next frame.
				_heroState = Hero_State.E_Idle;
			}else {
				DoAttack();
			}
		}
	}
	
	protected virtual void DoAttack() {
		if (_isAttack) {
			return;	
		}
		_isAttack = true;
		MAnimator.SetTrigger("attack");
	}
	
	public void AttackCallback() {    
		// A projectile is spawned only if a target is still set when the callback runs.
		if (target != null) {
			ShowBall();
		}
        if (_heroState == Hero_State.E_Gu) {
            return;
        }
	}


	IEnumerator CalcHitBoss(float time) {
		yield return new WaitForSeconds(time);
		DebugEx.Log("boss受伤");
	}
	IEnumerator CalcHitZombie(float time) {
		yield return new WaitForSeconds(time);
		  targets.Clear();
	}
	
	/// <summary>
    /// 动画攻击结束
    /// </summary>
	public void AttackCallbackOver() {
        // In the E_Gu state the attack flag and idle timer are left as they are.
        if (_heroState == Hero_State.E_Gu) {
            return;
        }
		_isAttack=false;
		_heroState = Hero_State.E_Idle;
		_tempTime = _waitIdleTime;
	}
		
	/// <summary>
	/// Multiplies the attack stat by the multiplier as decimal strings through BigNumber, then
	/// parses the integer string in base 10. For example, attack 150 and multiplier 1.5 give
	/// "150.0" × "1.5" = 225.
	/// </summary>
	public BigInteger GetSkillDamage() {
		float z = 1;
		if (_attackType == Hero_AttackType_Type.E_Physic) {
			z = MonoSingleton<GameInput>.ShareInstance._tempPhysicAttack;
		}
		else {
			z = MonoSingleton<GameInput>.ShareInstance._tempMagicAttack;
		}

        return new BigInteger((new BigNumber(GameManager.MGameData.GetFarmerAttack((int)current_Farmer_Type).ToString() + ".0") * new BigNumber(z.ToString())).ToIntString(), 10);
	}
	
	
	public void ShowBall() {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayHeroAttack(_attackType);
		Vector3 p = _center.transform.position;
        GameObject b= GameObjectPool.ShareInstance.Create(_ballPoolType);
		b.transform.localPosition = p;
		// Integer division gives one extra unit every five levels, capped at 20. Level 12 gives 3,
		// and level 95 or higher gives 20.
		int maxCount=1+MLevel/5;
		if (maxCount > 20) {
			maxCount = 20;
		}

		ShootObject stone = b.GetComponent<ShootObject>();
		int typeNumber = (int)current_Farmer_Type;
		
		// An even type passes 1 and an odd type passes 0, the same parity split that CreateFarmer
		// uses for facing.
		if (typeNumber % 2 == 0) {
			stone.Init(1,target, GetSkillDamage(),current_Farmer_Type,maxCount,_ballPoolType);
		}else {
			stone.Init(0,target, GetSkillDamage(),current_Farmer_Type,maxCount,_ballPoolType);
		}
	}
	
	void PlayEffectScript(GameObject obj) {
	}
}

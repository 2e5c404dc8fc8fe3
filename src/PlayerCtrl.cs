/*
 * Controls the player's equipment visuals and attack animation. ChangeSelfWear sends a category
 * code to a switcher that shows one weapon, wing, shoulder or armor variant and hides the rest.
 * The value -1 selects the starter gear, or no wings. Each switcher skips the work when the
 * requested index is already active. Update slows the animator toward a minimum speed while
 * attacking, AddSpeedOnce pushes it up to a cap, and a 0.4 second pause resets it. RightAttack and
 * LeftAttack spawn slash effects whose material follows the light index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Both hand objects are toggled together, so both must be assigned.
/// </summary>
[System.Serializable]
public class WeaponHand {
	public GameObject _left;
	public GameObject _right;
	public void SetActive(bool flag) {
		_left.SetActive(flag);
		_right.SetActive(flag);
	}
}
/// <summary>
/// Groups every object belonging to one equipment id so that they switch together.
/// </summary>
[System.Serializable]
public class EquipObject {
	public int _equipId;
	public List<GameObject> _equips = new List<GameObject>();
}
public class PlayerCtrl : MonoBehaviour {

	private static PlayerCtrl _instance;

	Animator _animator;
	float _tempIdleTime = 0;


	public List<WeaponHand> _weapons = new List<WeaponHand>();
    /// <summary>
    /// The starting value -2 differs from every valid index, including -1, so the first change call
    /// always applies.
    /// </summary>
    private int _weaponIndex = -2;

	public List<GameObject> _chibang = new List<GameObject>();
    [SerializeField]private WeaponHand _chushiWuQi = new WeaponHand();//第一件武器
    private int _chibangIndex = -2;
    [SerializeField]public List<EquipObject> _jianJiaequips= new List<EquipObject>();
    [SerializeField]private List<GameObject> _chushiJianJia = new List<GameObject>();//第一件装备
    private int _jianJiaequipIndex=-2;
	[SerializeField]public List<EquipObject> _yifuequips = new List<EquipObject>();
    [SerializeField]private List<GameObject> _chushiYiFu = new List<GameObject>();//第一件装备
    private int _yifuequipIndex=-2;
    public List<GameObject> _light = new List<GameObject>();
    /// <summary>
    /// Starts at -1, so slash effects use daoguang0 until a light is chosen.
    /// </summary>
    int _lightIndex = -1;
	//佩戴自己的装备
	public void ChangeSelfWear(int type, int wearindex) {
        if (type == 1) {
            DebugEx.Log("装备武器" + wearindex);
            ChangeWeapon(wearindex);
        }
        else if (type == 2) {
            DebugEx.Log("装备翅膀" + wearindex);
            ChangeWing(wearindex);
        }
        else if (type == 3) {
            DebugEx.Log("装备肩甲" + wearindex);
            ChangeShoudler(wearindex);
        }
        else if (type == 4) {
            DebugEx.Log("装备衣服" + wearindex);
            ChangeArmor(wearindex);
		}
		else if (type == 5) {
			DebugEx.Log("装备光" + wearindex);
			ChangeLight(wearindex);
		}
	}
	void ChangeWeapon(int weaponId) {
        if (_weaponIndex == weaponId) {
			return;
		}
		_weaponIndex = weaponId;
		// -1 shows the starter weapon. Any other value is a list position, for example 2 shows
		// _weapons[2]. A value outside the list hides every weapon, including the starter.
		if (_weaponIndex == -1) {
			_chushiWuQi.SetActive(true);
			for (int i=0;i<_weapons.Count;i++ ) {
				_weapons[i].SetActive(false);
			}
		}
		else{
            _chushiWuQi.SetActive(false);
			for (int i=0;i<_weapons.Count;i++ ) {
				if (i == _weaponIndex) {
					_weapons[i].SetActive(true);
				}else {
					_weapons[i].SetActive(false);
				}
			}
		}
	}
    //切换翅膀
    void ChangeWing(int wingId) {
        if (_chibangIndex == wingId) {
            return;
        }
        _chibangIndex = wingId;
        // Wings have no starter set, so -1 hides them all.
        if (_chibangIndex == -1) {
            for(int i=0;i<_chibang.Count;i++){
                _chibang[i].SetActive(false);
            }
        }
        else{
            for (int i=0;i<_chibang.Count;i++) {
               if (i == _chibangIndex) {
                   _chibang[i].SetActive(true);
               }else {
                   _chibang[i].SetActive(false);
               }
            }
        }
    }

	//切换肩甲
    void ChangeShoudler(int equipId) {
        if (_jianJiaequipIndex == equipId) {
            return;
        }
        _jianJiaequipIndex = equipId;
        if (_jianJiaequipIndex == -1) {
            for (int i = 0; i < _chushiJianJia.Count; i++) {
                _chushiJianJia[i].SetActive(true);
            }
            for (int i = 0; i < _jianJiaequips.Count; i++) {
                EquipObject equipObject = _jianJiaequips[i];
                for (int j = 0; j < equipObject._equips.Count; j++) {              
                    equipObject._equips[j].SetActive(false);
                }
            }
        }else {
            for (int i = 0; i < _chushiJianJia.Count; i++) {
                _chushiJianJia[i].SetActive(false);
            }
            for (int i = 0; i < _jianJiaequips.Count; i++) {
                EquipObject equipObject = _jianJiaequips[i];
                // Shoulders are matched by _equipId rather than list position, so ids need not be
                // contiguous. An id with no match leaves nothing shown.
                if (equipObject._equipId == _jianJiaequipIndex) {
                    for (int j = 0; j < equipObject._equips.Count; j++) {                       
                        equipObject._equips[j].SetActive(true);
                    }
                }else{
                    for (int j = 0; j < equipObject._equips.Count; j++) {                        
                        equipObject._equips[j].SetActive(false);
                    }
                }
            }
        }
    }

	//切换衣服
    void ChangeArmor(int equipId) {
        if (_yifuequipIndex == equipId) {
            return;
        }
        _yifuequipIndex = equipId;
        if (_yifuequipIndex == -1) {
            for (int i = 0; i < _chushiYiFu.Count; i++) {
                _chushiYiFu[i].SetActive(true);
            }
            for (int i = 0; i < _yifuequips.Count; i++) {
                EquipObject equipObject = _yifuequips[i];
                for (int j = 0; j < equipObject._equips.Count; j++) {
                    equipObject._equips[j].SetActive(false);
                }
            }
        }else {
            for (int i = 0; i < _chushiYiFu.Count; i++) {
                _chushiYiFu[i].SetActive(false);
            }
            for (int i =0; i<_yifuequips.Count; i++) {
                EquipObject equipObject = _yifuequips[i];
                // Armor uses the same id matching as shoulders.
                if (equipObject._equipId == _yifuequipIndex) {
                    for (int j = 0; j < equipObject._equips.Count; j++) {
                        equipObject._equips[j].SetActive(true);
                    }
                }else {
                    for (int j = 0; j < equipObject._equips.Count; j++) {
                        equipObject._equips[j].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only records the index, which RightAttack and LeftAttack read when choosing the slash
    /// material.
    /// </summary>
    void ChangeLight(int lightId) {
        if (_lightIndex == lightId) {
            return;
        }
        _lightIndex = lightId;
    }

	public float _addSpeedOnce = 0.2f;
	public float _maxSpeed = 4;
	public float _minSpeed = 2;
	public float _subFrameOnce = 0.004f;

	private float _speed = 1;

	public static PlayerCtrl ShareInstance {
		get {
			return _instance;
		}
	}

	private int count = -1;

	void Awake() {
		_instance = this;
		_animator = transform.Find("root").GetComponent<Animator>();
	}

	public void ChangePkIdle(bool flag) {
		if (flag) {
			AnimeAttack(false);
			_animator.SetBool("pkidle",true);
		}
		else {
			_animator.SetBool("pkidle",false);
		}
	}
	

	public void AnimeAttack(bool flag) {
		_animator.SetBool("attack", flag);
		// After a random first pick, count alternates between 0 and 1 on every call, including
		// calls with false. The sound plays only when flag is true.
		if (count == -1) {
			count = Random.Range(0, 2);
		}else {
           count = count == 0 ? 1 : 0;
		}

		if (flag) {
			MonoSingleton<MusicProxyManager>.ShareInstance.PlayProtagonistAttack(count);
		}
		_animator.SetInteger("count",count);
	}

	/// <summary>
	/// Sets both the current speed and the floor, so Update's slowdown stops at this value.
	/// </summary>
	public void ChangeAttackSpeed(float speed) {
		_speed = speed;
		_minSpeed = speed;
	}

	void Update() {
	
		// While "attack" is set, the speed drops by _subFrameOnce per frame, not per second, and
		// never goes below _minSpeed. Going from 4 to 2 at 0.004 takes 500 frames. After 0.4
		// seconds without attacking, the speed snaps back to the minimum.
		if (_animator.GetBool("attack")) {
			_tempIdleTime = 0;
			_speed -= _subFrameOnce;
			if (_speed < _minSpeed) {
				_speed = _minSpeed;
			}
			_animator.speed = _speed;
		}
		else {
			_tempIdleTime += Time.deltaTime;
			if (_tempIdleTime >= 0.4f) {
				_speed = _minSpeed;
				_animator.speed = _speed;
			}
		}		
	}

	/// <summary>
	/// Each call adds _addSpeedOnce, capped at _maxSpeed. Update starts lowering it again on the
	/// next attacking frame.
	/// </summary>
	public void AddSpeedOnce() {
		_speed += _addSpeedOnce;
		if (_speed > _maxSpeed) {
			_speed = _maxSpeed;
		}
	}

	public void RightAttack() {
		// Sets count to 1 without sending it to the animator, so the next AnimeAttack flips it to
		// 0.
		count=1;
        GameObject lig = ResourceManager.ShareInstance.LoadSyncInstantiate("Effects/UI/Effect_PlayerR", Vector3.zero) as GameObject;
        lig.transform.parent = GameManager.ShareInstance.MEffectRoot3D.transform;
        lig.transform.localScale = Vector3.one;
        lig.transform.localPosition = Vector3.zero;
        MeshRenderer meshRenderer = lig.GetComponentInChildren<MeshRenderer>();
        // -1 uses daoguang0, and index n uses daoguang(n+1), so index 0 loads daoguang1. The
        // material is loaded on every call.
        if (_lightIndex == -1) {
            meshRenderer.sharedMaterial = Resources.Load<Material>("Effects/daoguang0");
        }else {
            meshRenderer.sharedMaterial = Resources.Load<Material>("Effects/daoguang" + (_lightIndex+1));
        }

    }

	public void LeftAttack() {
		// Mirrors RightAttack with the left effect prefab, and leaves count at 0 so the next
		// AnimeAttack flips it to 1.
		count=0;

        GameObject lig = ResourceManager.ShareInstance.LoadSyncInstantiate("Effects/UI/Effect_PlayerL", Vector3.zero) as GameObject;
        lig.transform.parent = GameManager.ShareInstance.MEffectRoot3D.transform;
        lig.transform.localScale = Vector3.one;
        lig.transform.localPosition = Vector3.zero;
        MeshRenderer meshRenderer = lig.GetComponentInChildren<MeshRenderer>();
        if (_lightIndex == -1) {
            meshRenderer.sharedMaterial = Resources.Load<Material>("Effects/daoguang0");
        }else {
            meshRenderer.sharedMaterial = Resources.Load<Material>("Effects/daoguang" + (_lightIndex+1));
        }

    }

}

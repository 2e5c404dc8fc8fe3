/*
 * Drives one fighter in a PK duel. It shows the equipment chosen by index, plays attack animations
 * and turns each attack into damage on the shared PK boss. InitByPlayerData stores the PkData,
 * resets the running damage total, derives a per-hit attack value and then equips all four slots.
 * Attack reads that stored data, so InitByPlayerData must run before any attack. Each hit either
 * damages the boss at once and shows a floating number, or, when the fighter has heroes, half the
 * time launches a pooled projectile that deals the damage on arrival.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class PlayerPKCtrl : MonoBehaviour {

    /// <summary>
    /// Disabled in Awake when the active scene has build index 2. In that scene only,
    /// InitByPlayerShow enables it again and CloseByPlayerShow disables it.
    /// </summary>
    [SerializeField]
    private Camera pkCamera;
    /// <summary>
    /// Set to this in every Awake, so with two fighters in a scene it holds whichever one awoke
    /// last.
    /// </summary>
    private static PlayerPKCtrl _instance;
    public static PlayerPKCtrl ShareInstance
    {
        get { return _instance; }
    }

    private Animator _animator;

    private void Awake()
    {
        _instance = this;
        // The Animator sits on a child named "root". If that child is missing, Find returns null
        // and the GetComponent call throws.
        _animator = transform.Find("root").GetComponent<Animator>();
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2)
        {
            pkCamera.enabled = false;
        }
    }
    private PkData _pkData;


    /// <summary>
    /// Base damage for one hit. CalcAttack computes it once per InitByPlayerData, and every later
    /// Attack reuses it.
    /// </summary>
    private BigInteger _attack;
    /// <summary>
    /// Running sum of every hit since InitByPlayerData, with critical hits counted at double.
    /// </summary>
    public BigInteger _allAttack;
    /// <summary>
    /// Alternates between 0 and 1 on each DoAttack call and feeds the animator's "count" parameter.
    /// </summary>
    private int count = 0;
    public void InitByPlayerData(PkData pkData)
    {
        _pkData = pkData;
        _allAttack=new  BigInteger("0",10);
        // Must follow the _pkData assignment, because CalcAttack reads the click attack, the hero
        // attack and the hero count from it.
        CalcAttack();

        ChangeSelfWear((int)Wear_Type.weapon, _pkData._wuqiIndex);
        ChangeSelfWear((int)Wear_Type.wing, _pkData._chibangIndex);
        ChangeSelfWear((int)Wear_Type.shoulder, _pkData._jianjiaIndex);
        ChangeSelfWear((int)Wear_Type.armor, _pkData._yifuIndex);
    }
    /// <summary>
    /// Sets up only the visuals (equipment and the pkidle pose). It leaves _pkData untouched, so it
    /// does not prepare the fighter for Attack.
    /// </summary>
    public void InitByPlayerShow(int wuqiIndex, int chibangIndex, int jianjiaIndex, int yifuIndex)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2)
        {
            pkCamera.enabled = true;
        }

        ChangeSelfWear((int)Wear_Type.weapon, wuqiIndex);
        ChangeSelfWear((int)Wear_Type.wing, chibangIndex);
        ChangeSelfWear((int)Wear_Type.shoulder, jianjiaIndex);
        ChangeSelfWear((int)Wear_Type.armor, yifuIndex);
        _animator.SetBool("pkidle",true);
    }
    public void CloseByPlayerShow()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2)
        {
            pkCamera.enabled = false;
        }
    }
    /// <summary>
    /// The -2 start value differs from -1 (the default weapon) and from every list position, so the
    /// first ChangeWeapon call never returns early. The other slot indices below use the same start
    /// value.
    /// </summary>
    int _weaponIndex = -2;
    public List<WeaponHand> _weapons = new List<WeaponHand>();

    int _chibangIndex = -2;
    public List<GameObject> _chibang = new List<GameObject>();

    int _jianJiaequipIndex = -2;
    [SerializeField]
    public List<EquipObject> _jianJiaequips = new List<EquipObject>();

    int _yifuequipIndex = -2;
    [SerializeField]
    public List<EquipObject> _yifuequips = new List<EquipObject>();


    /// <summary>
    /// Default models. They are shown only while their slot index is -1 and hidden for any other
    /// value.
    /// </summary>
    [SerializeField]
    private WeaponHand _chushiWuQi = new WeaponHand();
    [SerializeField]
    private List<GameObject> _chushiJianJia = new List<GameObject>();
    [SerializeField]
    private List<GameObject> _chushiYiFu = new List<GameObject>();


    /// <summary>
    /// Sends a slot type to its change method. The pet type is accepted but does nothing, and an
    /// unknown type also does nothing.
    /// </summary>
    public void ChangeSelfWear(int type, int wearindex)
    {
        if (type == (int)Wear_Type.weapon)
        {
            DebugEx.Log("装备武器"+wearindex);
            ChangeWeapon(wearindex);
        }
        else if (type == (int)Wear_Type.wing)
        {
            DebugEx.Log("装备翅膀" + wearindex);
            ChangeChiBang(wearindex);
        }
        else if (type == (int)Wear_Type.shoulder)
        {
            DebugEx.Log("装备肩甲" + wearindex);
            ChangeShoudler(wearindex);
        }
        else if (type == (int)Wear_Type.armor)
        {
            DebugEx.Log("装备衣服" + wearindex);
            ChangeArmor(wearindex);
        }
        else if (type == (int)Wear_Type.pet)
        {
        }
    }

    /// <summary>
    /// Here weaponId is a position in _weapons. A value of -1 shows the default weapon and hides
    /// every listed one. Any other value hides the default and activates only that position, so an
    /// out-of-range value such as 99 hides every weapon. Repeating the current id returns early
    /// without touching any object.
    /// </summary>
    private void ChangeWeapon(int weaponId)
    {
        if (_weaponIndex == weaponId)
        {
            return;
        }

        _weaponIndex = weaponId;
        if (_weaponIndex == -1)
        {
            _chushiWuQi.SetActive(true);

            for (int i = 0; i < _weapons.Count; i++)
            {
                _weapons[i].SetActive(false);
            }
        }
        else
        {
            _chushiWuQi.SetActive(false);

            for (int i = 0; i < _weapons.Count; i++)
            {
                if (i == _weaponIndex)
                {
                    _weapons[i].SetActive(true);
                }
                else
                {
                    _weapons[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Wings have no default model, so -1 simply hides every entry. Any other value shows only that
    /// list position.
    /// </summary>
    private void ChangeChiBang(int chibangId)
    {
        if (_chibangIndex == chibangId)
        {
            return;
        }

        _chibangIndex = chibangId;
        if (_chibangIndex == -1)
        {
            for (int i = 0; i < _chibang.Count; i++)
            {
                _chibang[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < _chibang.Count; i++)
            {
                if (i == _chibangIndex)
                {
                    _chibang[i].SetActive(true);
                }
                else
                {
                    _chibang[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Unlike the weapon and wing slots, equipId is matched against EquipObject._equipId and not
    /// against a list position. Every object of every entry with that id is shown, and all other
    /// entries are hidden. A value of -1 restores the default shoulder models instead.
    /// </summary>
    private void ChangeShoudler(int equipId)
    {
        if (_jianJiaequipIndex == equipId)
        {
            return;
        }
        _jianJiaequipIndex = equipId;
        if (_jianJiaequipIndex == -1)
        {
            for (int i = 0; i < _chushiJianJia.Count; i++)
            {
                _chushiJianJia[i].SetActive(true);
            }

            for (int i = 0; i < _jianJiaequips.Count; i++)
            {
                EquipObject tempEquip = _jianJiaequips[i];
                for (int j = 0; j < tempEquip._equips.Count; j++)
                {
                    tempEquip._equips[j].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < _chushiJianJia.Count; i++)
            {
                _chushiJianJia[i].SetActive(false);
            }

            for (int i = 0; i < _jianJiaequips.Count; i++)
            {
                EquipObject tempEquip = _jianJiaequips[i];
                if (tempEquip._equipId == _jianJiaequipIndex)
                {
                    for (int j = 0; j < tempEquip._equips.Count; j++)
                    {
                        tempEquip._equips[j].SetActive(true);
                    }
                }
                else
                {
                    for (int j = 0; j < tempEquip._equips.Count; j++)
                    {
                        tempEquip._equips[j].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works the same way as ChangeShoudler, using the armor lists and the default armor models.
    /// </summary>
    private void ChangeArmor(int equipId)
    {
        if (_yifuequipIndex == equipId)
        {
            return;
        }
        _yifuequipIndex = equipId;
        if (_yifuequipIndex == -1)
        {
            for (int i = 0; i < _chushiYiFu.Count; i++)
            {
                _chushiYiFu[i].SetActive(true);
            }

            for (int i = 0; i < _yifuequips.Count; i++)
            {
                EquipObject tempEquip = _yifuequips[i];
                for (int j = 0; j < tempEquip._equips.Count; j++)
                {
                    tempEquip._equips[j].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < _chushiYiFu.Count; i++)
            {
                _chushiYiFu[i].SetActive(false);
            }

            for (int i = 0; i < _yifuequips.Count; i++)
            {
                EquipObject tempEquip = _yifuequips[i];
                if (tempEquip._equipId == _yifuequipIndex)
                {
                    for (int j = 0; j < tempEquip._equips.Count; j++)
                    {
                        tempEquip._equips[j].SetActive(true);
                    }
                }
                else
                {
                    for (int j = 0; j < tempEquip._equips.Count; j++)
                    {
                        tempEquip._equips[j].SetActive(false);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Sends the current count to the animator first and then flips it, so successive calls send 0,
    /// 1, 0 and so on. The animator runs at 1.5 speed until StopAttack sets it back to 1.
    /// </summary>
    public void DoAttack()
    {
        _animator.SetInteger("count", count);
        _animator.SetBool("attack", true);
        _animator.speed = 1.5f;
        this.count = count == 0 ? 1 : 0;
    }

    public void StopAttack()
    {
        _animator.SetBool("attack", false);
        _animator.speed = 1;
    }

    /// <summary>
    /// LeftAttack and RightAttack both call the same Attack, so the side makes no difference to the
    /// damage.
    /// </summary>
    public void LeftAttack()
    {
        Attack();
    }

    public void RightAttack()
    {
        Attack();
    }

    public void OverAttack()
    {

    }

    /// <summary>
    /// attack = 0.7 × click attack + 0.25 × (hero attack ÷ hero count), with the hero part set to 0
    /// when there are no heroes. Example: click 100, hero attack 400 over 4 heroes gives 70 + 0.25
    /// × 100 = 95. The sum is converted through ToIntString into a BigInteger.
    /// </summary>
    private void CalcAttack()
    {
        BigNumber _tempClickAttack = _pkData._clickAttack * new BigNumber("0.7");
        BigNumber _tempHeroAttack = _pkData._heros.Count == 0 ? new BigNumber("0.0") : _pkData._heroAttack / new BigNumber(_pkData._heros.Count.ToString() + ".0");
        BigNumber _tempHeroAttack2 = new BigNumber("0.25") * _tempHeroAttack;
        _attack = new BigInteger((_tempClickAttack + _tempHeroAttack2).ToIntString(), 10);
        // A computed value of zero is replaced by a fixed 27, so a hit never deals zero damage.
        if (_attack == 0)
        {
            _attack = new BigInteger("27",10);
        }
        Debug.Log("英雄id:"+_pkData._id+"伤害:"+_attack.ToString());
    }

    /// <summary>
    /// Each hit first decides crit or normal, adds the damage to _allAttack and then chooses how to
    /// deliver it. In the projectile branch the total grows at once, while the boss is damaged only
    /// when the projectile arrives.
    /// </summary>
    private void Attack()
    {
        Font_Type_Enum _fontType = Font_Type_Enum.E_Nor;
        BigNumber _attackNumber=null;
        // Rolls an integer from 1 to 1000 inclusive, because the upper bound of Random.Range is
        // exclusive for ints. A roll at or below _cri is a crit, so _cri works as a per-mille
        // chance: 150 means 15%. A crit doubles the attack.
        BigNumber _curCri = new BigNumber(Random.Range(1, 1001).ToString());
        if (_curCri.CompareTo(_pkData._cri) <= 0)
        {
            _fontType = Font_Type_Enum.E_Cri;
            _attackNumber = new BigNumber("2.0") * new BigNumber(_attack.ToString());
        }
        else
        {
            _fontType = Font_Type_Enum.E_Nor;
            _attackNumber = new BigNumber(_attack.ToString());
        }
        _allAttack = _allAttack + new BigInteger(_attackNumber.ToIntString(), 10);
        if (_pkData._heros.Count == 0)
        {
            // The fighter named "1" shows its number to the right of _hero1. Any other fighter
            // shows it to the left of _hero2.
            if (gameObject.name.Equals("1"))
            {
                GameObjectPool.ShareInstance.CreateFont(PkManager.ShareInstance._hero1.transform.position + new Vector3(0.5f, 0.8f, 0), _fontType , _attackNumber.ToHeString());
            }
            else
            {
                GameObjectPool.ShareInstance.CreateFont(PkManager.ShareInstance._hero2.transform.position + new Vector3(-0.5f, 0.8f, 0), _fontType , _attackNumber.ToHeString());
            }
            PkManager.ShareInstance._bossPK.Damage(new BigInteger(_attackNumber.ToIntString(), 10));
        }
        else
        {
            // With heroes present, Random.Range(0, 2) picks 0 or 1 with equal chance. A 0 fires a
            // hero projectile, and a 1 makes a direct hit like the heroless case.
            int _r = Random.Range(0, 2);
            if (_r == 0)
            {
                // Picks a random position in the hero collection and walks it in enumeration order
                // to read the key at that position.
                _r = Random.Range(0, _pkData._heros.Count);
                int _i = 0;
                int _itemp = 0;
                int _tempIndex = 0;
                foreach (KeyValuePair<int, PKHeroData> item in _pkData._heros)
                {
                    if (_tempIndex == _r)
                    {
                        _i = item.Key;
                        _itemp = item.Value._heroLevel;
                        break;
                    }
                    _tempIndex++;
                }

                // The hero key, cast to Farmer_Type, chooses the projectile pool by its last
                // digit. Digits 1–9 map to the branches below, and 0 takes the final else.
                // Example: key 23 gives 23 % 10 = 3, so E_BallSakuragi.
                Farmer_Type _type = (Farmer_Type)_i;
                Pool_Type_Enum _goType = Pool_Type_Enum.E_BallAce;
                int _tempI = (int)_type;
              
               if (_tempI % 10 == 1)
                {
                    _goType = Pool_Type_Enum.E_BallLuffy;//小小正
                }
                else if (_tempI % 10 == 2)
                {
                    _goType = Pool_Type_Enum.E_BallSuperMan;//超人
                }
                else if (_tempI % 10 == 3)
                {
                    _goType = Pool_Type_Enum.E_BallSakuragi;//樱木花道
                }
                else if (_tempI % 10 == 4)
                {
                    _goType = Pool_Type_Enum.E_BallOnePunchMan;//一拳超人
                }
                else if (_tempI % 10 == 5)
                {
                    _goType = Pool_Type_Enum.E_BallGaren;//盖伦
                }
                else if (_tempI % 10 == 6)
                {
                    _goType = Pool_Type_Enum.E_BallAce;//艾斯
                }
                else if (_tempI % 10 == 7)
                {
                    _goType = Pool_Type_Enum.E_BallTurkey;//小火鸡
                }
                else if (_tempI % 10 == 8)
                {
                    _goType = Pool_Type_Enum.E_BallOutman;//奥特曼
                }
                else if (_tempI % 10 == 9)
                {
                    _goType = Pool_Type_Enum.E_BallRyoma;//良马
                }
                else
                {
                    _goType = Pool_Type_Enum.E_BallNaruto;//鸣人
                }

                // The projectile spawns 0.5 units above the fighter. It carries the damage as a
                // whole number and shows its own floating number when it hits.
                GameObject _temp = GameObjectPool.ShareInstance.Create(_goType);
                _temp.transform.position = transform.position + new Vector3(0f, 0.5f, 0f);
                int _tempCurMax = 1;
                ShootObject _shootObject = _temp.GetComponent<ShootObject>();
                // ShootObject reads the name of _from on impact to decide where the number
                // appears.
                _shootObject._from = this.gameObject;
                // An even hero key passes 1 as the first Init argument, and an odd key passes 0.
                if (_tempI % 2 == 0)
                {
                    _shootObject.Init(1, PkManager.ShareInstance._bossPK.gameObject, new BigInteger(_attackNumber.ToIntString(), 10), _type, _tempCurMax, _goType);
                }
                else
                {
                    _shootObject.Init(0, PkManager.ShareInstance._bossPK.gameObject, new BigInteger(_attackNumber.ToIntString(), 10), _type, _tempCurMax, _goType);
                }

                // Set after Init, so the projectile keeps the crit or normal style rolled for this
                // hit.
                _shootObject._fontType = _fontType;
            }
            else
            {
                if (gameObject.name.Equals("1"))
                {
                    GameObjectPool.ShareInstance.CreateFont(PkManager.ShareInstance._hero1.transform.position + new Vector3(0.5f, 0.8f, 0), _fontType, _attackNumber.ToHeString());
                }
                else
                {
                    GameObjectPool.ShareInstance.CreateFont(PkManager.ShareInstance._hero2.transform.position + new Vector3(-0.5f, 0.8f, 0), _fontType, _attackNumber.ToHeString());
                }
                PkManager.ShareInstance._bossPK.Damage(new BigInteger(_attackNumber.ToIntString(), 10));
            }
        }
    }
}

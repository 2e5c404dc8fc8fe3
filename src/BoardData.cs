/*
 * Gathers shared board state in one MonoSingleton: timing and spawn counters, tuning values, lists
 * of Zombie and BaseHeroCtrl objects, HP and coin amounts as BigInteger, and a BuffData record.
 * BuffData is a plain class whose constructor calls Init, so each new instance starts from the
 * values Init assigns.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardData : MonoSingleton<BoardData>
{
    public float _tempcool = 0;
    public float _pkTime = 15f;
    public int _haveCreateEnemyCount = 0;
    public float _currentTime = 0f;
    public int _oneBoCount = 10;

    //offline group Check
    public float _minDura = 0.1f;
    public float _maxDura = 0.1f;
    public int _maxWindow = 1;
 
    public List<int> _counts = new List<int>();
    public List<Zombie> Zombies = new List<Zombie>();
    public List<BaseHeroCtrl> Heros = new List<BaseHeroCtrl>();
    //mob
    public float _walkTime = 1.5f;
    public float _idleWaitMin = 2f;
    public float _idleWaitMax = 4f;
    public float _cooldown = 0.7f;
    public int heroChangeLv = 1;
    public int skillChangeLv = 1;
    public bool _createStop = true;
    public ZBoss _zBoss;

    public BigInteger _tempZombieHP;
    public BigInteger _tempBossHP;
    public BigInteger _tempZombieCoin;
    public BigInteger _tempBossCoin;
    public BigInteger _curHp;
    public BigInteger _maxHp;
    public int MaxCountUI = 999999;

    /// <summary>
    /// buffs is created along with the singleton, so Init's values hold from the start.
    /// </summary>
    public BuffData buffs = new BuffData();
}

public class BuffData
{
    public BuffData()
    {
        Init();
    }
    public bool AutoJumpAttackFont { get; set; }
    public float AttackLv { get; set; }
    public BigInteger AttackValue { get; set; }
    public bool IsClickLeaderSkill4 { get; set; }
    public float GoldLv { get; set; }
    public bool AutoClickGet { get; set; }
    public bool IsClickLeaderSkill6 { get; set; }
    public bool IsClickLeaderSkill7 { get; set; }
    public int Skill7CD { get; set; }
    public BigInteger HeroAttack { get; set; }
    public BigInteger StoreAttackValue { get; set; }
    public bool AutoAttack { get; set; }
    public int AutoAttackSpeed { get; set; }
    /// <summary>
    /// Calling Init again resets the properties it assigns. IsClickLeaderSkill4 is not among them
    /// and keeps its value.
    /// </summary>
    public void Init()
    {
        // Each BigInteger is built from a decimal string with radix 10. StoreAttackValue alone
        // starts at 1 rather than 0.
        AttackValue = new BigInteger("0",10);
        HeroAttack = new BigInteger("0",10);
        StoreAttackValue = new BigInteger("1",10);
        Skill7CD = 0;
        AttackLv = 1;
        GoldLv = 1;
        AutoAttack = true;
        AutoAttackSpeed = 1;
        AutoJumpAttackFont = false;
        AutoClickGet = false;
        IsClickLeaderSkill6 = false;
        IsClickLeaderSkill7 = false;
    }
}

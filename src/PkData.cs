/*
 * Plain data for one side of a PK match: identity, attack and crit values, four equipment indices,
 * attack timing, and the fighter's heroes keyed by hero id, each PKHeroData holding id, level and
 * count.
 */
using System.Collections.Generic;

public class PkData {
    public int _id;
    public string _name;
    public BigNumber _cri;
    public BigNumber _heroAttack;
    public BigNumber _clickAttack;
    public int _wuqiIndex = 0;
    public int _chibangIndex = 0;
    public int _jianjiaIndex = 0;
    public int _yifuIndex = 0;
    public float _attackTime = 0;
    public float _tempTime = 0;
    public Dictionary<int, PKHeroData> _heros = new Dictionary<int, PKHeroData>();
}

public class PKHeroData {
    public int _heroId;
    public int _heroLevel;
    public int _heroCount;

    public PKHeroData(int id, int level, int count) {
        _heroId = id;
        _heroLevel = level;
        _heroCount = count;
    }
}

/*
 * Holds the player's cached game data, loaded through DBManager, and works out hero upgrade costs,
 * hero DPS and skill-tree bonuses. Init must run after the constructor. It loads player info and
 * equipment, then builds the hero level cache from static hero rows and their dynamic levels, then
 * the owned skill-tree set, then per-hero attack, which reads that level cache. The level-changing
 * methods first write the dynamic row to the DB. They then refresh the level and attack caches and
 * broadcast through MessageManager. Cost and DPS lookups pass through lazily filled caches and
 * GetUpgradeFarmerDataValues. Every skill-tree getter counts an entry only when GetHaveSkillTree
 * finds its id in _skillTrees.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData
{
	/// <summary>
	/// Keyed by hero id. Each value is a static hero row whose level Init overwrites with the level
	/// from the dynamic row. Init replaces this dictionary.
	/// </summary>
	Dictionary<int, StFarmer> _farmerLevels;//存储猎人等级缓存
	/// <summary>
	/// Keyed by st_id. Having a key here is what makes a skill-tree entry count as owned in
	/// GetHaveSkillTree.
	/// </summary>
	Dictionary<int,DySkillTree> _skillTrees;

	PlayerInfo _playerInfo;
	/// <summary>
	/// Keyed by equipment id and filled by Add in Init. Init should therefore run once per
	/// instance, since Add throws on an id already present.
	/// </summary>
	Dictionary<int, StEquipment> equips;
    /// <summary>
    /// Cache of upgrade rows by level, filled on demand by GetStFarmerUpgradeByLevel. Rows are
    /// never evicted, and a null DB result is cached too.
    /// </summary>
    Dictionary<int, StFarmerUpgrade> _farmerUpgrades;
    /// <summary>
    /// DPS of each hero at its current level, keyed by hero id. Both UpdateFarmerAttack overloads
    /// rebuild it, and GetFarmerAttack reads it.
    /// </summary>
    Dictionary<int, BigInteger> _farmerAttack;
    /// <summary>
    /// Window of consecutive UpgradeData rows, at most 50 per load, used by GetUpgradeDataByLevel.
    /// It is reloaded whenever a level falls outside its first and last id.
    /// </summary>
    List<UpgradeData> _allUpgradeDatas;
    /// <summary>
    /// Per-level cache of skill upgrade rows. Entries are only added, never removed.
    /// </summary>
    Dictionary<int, UpgradeSkillData> _allUpgradeSkillDatas;

    /// <summary>
    /// Ten DPS multipliers indexed by (heroId-1)%10 in GetUpgradeFarmerDataValues. Heroes 1 and 11
    /// both get 0.8, and hero 10 gets 1.2.
    /// </summary>
    public List<float> heroRates;

	public GameData ()
	{
		_farmerLevels = new Dictionary<int, StFarmer> ();
		_skillTrees = new Dictionary<int, DySkillTree> ();
		equips = new Dictionary<int, StEquipment> ();
        _farmerUpgrades = new Dictionary<int, StFarmerUpgrade>();
        _farmerAttack = new Dictionary<int, BigInteger>();
        _allUpgradeDatas = new List<UpgradeData> ();
        _allUpgradeSkillDatas = new Dictionary<int, UpgradeSkillData> ();
        // The order of these adds is the index order, so inserting or removing an entry shifts the
        // multiplier of every later hero slot.
        List<float> rates = new List<float> ();
        rates.Add (0.8f);
        rates.Add (0.85f);
        rates.Add (0.9f);
        rates.Add (0.95f);
        rates.Add (1f);
        rates.Add (1f);
        rates.Add (1.05f);
        rates.Add (1.1f);
        rates.Add (1.15f);
        rates.Add (1.2f);
        heroRates = rates;
	}

    //更新当前猎人等级
	public void UpdateFarmerLevelCache (StFarmer sf, int level)
	{
		// The indexer throws KeyNotFoundException for an id that is not cached, such as any call
		// before Init. It mutates the cached StFarmer object in place, so anyone holding that
		// object sees the new level.
		_farmerLevels [sf.id].level = level;
	}

	public void UpdateFarmerLevelCache (int farmerId, int level)
	{
		_farmerLevels [farmerId].level = level;
	}

    //获得所有猎人的等级和ID
    public Dictionary<int, StFarmer> GetFarmerCache()
    {
        // Returns the live cache, not a copy, so changes made by callers change GameData's state.
        return _farmerLevels;
    }
	//通过ID获得猎人的缓存
	public int GetFarmerCacheLevel (int farmerId)
	{
		// Throws for an id that is not in the cache, the same as the setters above.
		return _farmerLevels [farmerId].level;
	}

	//获得玩家基础信息
	public PlayerInfo MPlayerInfo {
		get {
			return _playerInfo;
		}
		set {
			_playerInfo = value;
		}
	}

	public StEquipment GetEquipById (int id)
	{
		StEquipment tmp;
		// An unknown id gives null instead of throwing, so callers must check the result.
		if (equips.TryGetValue (id, out tmp)) {
			return tmp;
		}
		return null;
	}

	public List<StEquipment> GetEquipByType (int type)
	{
		// Linear scan over every piece of equipment. When nothing matches, the result is an empty
		// list, never null.
		List<StEquipment> retData = new List<StEquipment> ();
		foreach (var item in equips) {
			if (item.Value.type == type)
				retData.Add (item.Value);
		}
		return retData;
	}

	/// <summary>
	/// 初始化所有信息数据
	/// </summary>
	public void Init ()
	{
		// Player info comes from the first row of the player table. Everything below depends on
		// DBManager already being ready.
		_playerInfo = DBManager.ShareInstance.MPlayerInfoDB.GetFirst ();
		List<StEquipment> equipData = DBManager.ShareInstance.MStEquipmentDB.GetObjects ();
		for (int i = 0; i < equipData.Count; i++) {
			equips.Add (equipData [i].id, equipData [i]);
		}
		
        // Replaces the dictionary made in the constructor, so hero entries from any earlier call
        // are discarded.
        _farmerLevels = new Dictionary<int, StFarmer>();
        List<StFarmer> allFarmerData = DBManager.ShareInstance.MStFarmerDB.GetObjects();
        for (int i = 0; i < allFarmerData.Count; i++)
        {
            // Expects a dynamic row for every static hero id. If one is missing, df is null and
            // reading its level throws.
            DyFarmer df = DBManager.ShareInstance.MDyFarmerDB.GetObjectByID(allFarmerData[i].id);
            int level = df.level;
            allFarmerData[i].level = level;
            _farmerLevels.Add(allFarmerData[i].id, allFarmerData[i]);
        }
        // UpdateSkillTree and UpdateFarmerAttack run last because the attack pass reads the level
        // cache filled just above.
        UpdateSkillTree();
        UpdateFarmerAttack();
	}

	/// <summary>
	/// 更新玩家得到的所有技能树
	/// </summary>
	public void UpdateSkillTree ()
	{
		List<DySkillTree> allSkillTree = DBManager.ShareInstance.MDySkillTreeDB.GetObjects ();
		// With no rows at all the set is left empty, and every GetHaveSkillTree call then returns
		// null.
		if (allSkillTree == null) {
			_skillTrees = new Dictionary<int, DySkillTree> ();
		} else {
			// Clearing first means entries gone from the DB stop counting. Add throws if two rows
			// share an st_id.
			_skillTrees.Clear ();
			for (int i = 0; i < allSkillTree.Count; i++) {
				_skillTrees.Add (allSkillTree [i].st_id, allSkillTree [i]);
			}
		}
	}

	//获得技能是否已经解锁
	public StSkillTree GetHaveSkillTree (int id)
	{
		// Ownership is checked only against the cached set. The returned object, including its
		// data value, comes from the static skill-tree table.
		if (_skillTrees.ContainsKey (id)) {
			return DBManager.ShareInstance.MStSkillTreeDB.GetObjectByID (id);
		}
		return null;
	}

	//获得点击攻击技能的加成
	public float GetClickSkillTree ()
	{
		// Additive bonus that starts at 0. For example, with entry 1 owned at 0.1, entry 8 at 0.2,
		// and entry 26 owned but only 3 weapons, the result is 0.3.
		float ret = 0;
		//点击攻击加成
		StSkillTree sst_1 = GameManager.MGameData.GetHaveSkillTree (1);
		if (sst_1 != null) {
			float value = sst_1.data;
			ret += value;
		}
		//点击攻击加成
		StSkillTree sst_2 = GameManager.MGameData.GetHaveSkillTree (2);
		if (sst_2 != null) {
			float value = sst_2.data;
			ret += value;
		}
		//点击攻击加成
		StSkillTree sst_3 = GameManager.MGameData.GetHaveSkillTree (8);
		if (sst_3 != null) {
			float value = sst_3.data;
			ret += value;
		}

		StSkillTree sst26 = GameManager.MGameData.GetHaveSkillTree (26);
		if (sst26 != null) 
		{
			float value = sst26.data;
			// Entry 26 is added only when the weapon count read from the dynamic equipment DB is
			// at least 4.
			int count = DBManager.ShareInstance.MDyEquipmentDB.GetWeaponCount();
			if(count >= 4)
				ret += value;
		}
		return ret;
	}

	//装备属性增加技能
	public float GetEquipSkillTree(){
		// Multiplicative, so the neutral value is 1. The result is entry 30's data when owned and
		// 1 otherwise.
		float ret = 1;
		StSkillTree sst_30 = GameManager.MGameData.GetHaveSkillTree (30);
		if (sst_30 != null) {
			ret *= sst_30.data;
		}
		return ret;
	}

	//获得英雄加成技能
	public float GetHeroSkillTree ()
	{
		// Sums the data of entries 11, 12, 16, 19 and 20, counting only those owned. It returns 0
		// when none are owned. GetAllHeroDps adds this sum into each hero's rate.
		float ret = 0;
		//所有英雄攻击加成
		StSkillTree sst_2 = GameManager.MGameData.GetHaveSkillTree (11);
		if (sst_2 != null) {
			float value = sst_2.data;
			ret += value;
		}
		//所有英雄攻击加成
		StSkillTree sst_3 = GameManager.MGameData.GetHaveSkillTree (12);
		if (sst_3 != null) {
			float value = sst_3.data;
			ret += value;
		}

		StSkillTree sst_4 = GameManager.MGameData.GetHaveSkillTree (16);
		if (sst_4 != null) {
			float value = sst_4.data;
			ret += value;
		}
		//点击英雄升级所有英雄攻击+xx，随点击英雄升级而增加
		StSkillTree sst_5 = GameManager.MGameData.GetHaveSkillTree (19);
		if (sst_5 != null) {
			float value = sst_5.data;
			ret += value;
		}
		//积累技能共计加成 放到 英雄处理
		StSkillTree sst_6 = GameManager.MGameData.GetHaveSkillTree (20);
		if (sst_6 != null) {
			float value = sst_6.data;
			ret += value;
		}
		return ret;
	}

	//装备掉落增加
	public float GetEquipmentDropSkillTree ()
	{
		// Additive value of entry 29, 0 when it is not owned.
		float ret = 0;
		StSkillTree sst = GameManager.MGameData.GetHaveSkillTree (29);
		if (sst != null) {
			float value = sst.data;
			ret += value;
		}
		return ret;
	}

	//获得材料掉落增加
	public float GetMaterialDropSkillTree ()
	{
		// Additive value of entry 22, 0 when it is not owned.
		float ret = 0;
		StSkillTree sst = GameManager.MGameData.GetHaveSkillTree (22);
		if (sst != null) {
			float value = sst.data;
			ret += value;
		}
		return ret;
	}

	public float GetLeaderAttackSkillTree ()
	{
		// Multiplier from entry 18, neutral 1 when it is not owned.
		float ret = 1;

		StSkillTree sst_4 = GameManager.MGameData.GetHaveSkillTree (18);
		if (sst_4 != null) {
			float value = sst_4.data;
			ret *= value;
		}

		return ret;
	}
	//点击升级金币增加
	public float GetClickCoinLv ()
	{
		// Entry 4's data replaces the 0 default rather than adding to it.
		float ret = 0;
		StSkillTree sst = GameManager.MGameData.GetHaveSkillTree (4);
		if (sst != null) {
			float value = sst.data;
			ret = value;
		}
		return ret;
	}


	//点击攻击后持续增加效果
	public float GetClickAttackBuffSkillTree ()
	{
		// Entry 3's data, or 0 when it is not owned.
		float ret = 0;
		StSkillTree sst = GameManager.MGameData.GetHaveSkillTree (3);
		if (sst != null) {
			float value = sst.data;
			ret = value;
		}
		return ret;
	}

	//获得暴击概率
	public float GetCriticalSkillTree ()
	{
		// Entry 5's data, or 0 when it is not owned.
		float ret = 0;
		StSkillTree sst = GameManager.MGameData.GetHaveSkillTree (5);
		if (sst != null) {
			float value = sst.data;
			ret += value;
		}
		return ret;
	}

	//增加击杀加成
	public float GetClickKillZombie ()
	{
		// Entry 6's data, or 0 when it is not owned.
		float ret = 0;
		StSkillTree sst = GameManager.MGameData.GetHaveSkillTree (6);
		if (sst != null) {
			float value = sst.data;
			ret = value;
		}
		return ret;
	}
	//领袖技能持续时间增加
	public float GetLeaderSkillTimeUp ()
	{
		// Entry 7's data, or 0 when it is not owned.
		float ret = 0;
		StSkillTree sst = GameManager.MGameData.GetHaveSkillTree (7);
		if (sst != null) {
			float value = sst.data;
			ret = value;
		}
		return ret;
	}
	//获得领袖技能全加持续
	public float GetLeaderSkillAllUp ()
	{
		// Multiplier from entry 10, neutral 1 when it is not owned.
		float ret = 1;
		StSkillTree sst = GameManager.MGameData.GetHaveSkillTree (10);
		if (sst != null) {
			float value = sst.data;
			ret *= value;
		}
		return ret;
	}

    //获得金币加成
    public float GetDoubleCoinSkillTree()
    {
        // Returns entry 14's raw data when owned. Otherwise it returns 1, so callers can multiply
        // by it unconditionally.
        float ret = 1;
        StSkillTree sst = GameManager.MGameData.GetHaveSkillTree(14);
        if (sst != null)
        {
            float value = sst.data;
            ret = value;
        }
        return ret;
    }
    //获得金币2加成
    public float GetDoubleCoin2SkillTree()
    {
        // The same pattern for entry 17, with 1 when it is not owned.
        float ret = 1;
        StSkillTree sst = GameManager.MGameData.GetHaveSkillTree(17);
        if (sst != null)
        {
            float value = sst.data;
            ret = value;
        }
        return ret;
    }

    //在进行抽卡的时候赠送伙伴
    public float GetDrawHeroSkillTree()
    {
        // The same pattern for entry 15, with 1 when it is not owned.
        float ret = 1;
        StSkillTree sst = GameManager.MGameData.GetHaveSkillTree(15);
        if (sst != null)
        {
            float value = sst.data;
            ret = value;
        }
        return ret;
    }

    //攻打boss减免金币消耗
    public float GetDamageBossSkillTree()
    {
        // Entry 13's data, with 0 when it is not owned.
        float ret = 0;
        StSkillTree sst = GameManager.MGameData.GetHaveSkillTree(13);
        if (sst != null)
        {
            float value = sst.data;
            ret = value;
        }
        return ret;
    }
	//攻打boss还原钻石使用次数
	public int GetCanDoubleTimeSkillTree()
	{
		// Integer result with a default of 1. The cast truncates the float data, so a value of 2.9
		// becomes 2.
		int ret = 1;
        StSkillTree sst = GameManager.MGameData.GetHaveSkillTree(21);
        if (sst != null)
        {
            float value = sst.data;
            ret = (int)value;
        }
        return ret;
	}
	//钻石的加成
	public float GetCanDoubleEffectSkillTree()
	{
		// Entry 25's data, or 1 when it is not owned.
		float ret = 1;
		StSkillTree sst = GameManager.MGameData.GetHaveSkillTree(25);
		if (sst != null)
		{
			float value = sst.data;
			ret = value;
		}
		return ret;
	}


	//神器加成
	public float GetDamageArtifact27()
	{
		// Needs both ownership of entry 27 and at least 5 artifacts. If either is missing, it
		// returns the neutral 1.
		float ret = 1;
		StSkillTree sst = GameManager.MGameData.GetHaveSkillTree(27);
		if (sst != null)
		{
			int count = DBManager.ShareInstance.MDyArtifactDB.GetArtifactCount();
			if(count >= 5)
				ret = sst.data;
		}
		return ret;
	}
	//神器加成
	public float GetDamageArtifact28()
	{
		// Entry 28's data, or 1 when it is not owned. No artifact count is checked here.
		float ret = 1;
		StSkillTree sst = GameManager.MGameData.GetHaveSkillTree(28);
		if (sst != null)
		{
			ret = sst.data;
		}
		return ret;
	}

	public float GetAllDpsBuffByCan()
	{
		// Returns 0 when there is no can buff of type 8. Otherwise it returns that buff's static
		// value, doubled when the dynamic skill-tree table has entry 25.
		float ret = 0;

		DyCanBuff dycb = DBManager.ShareInstance.MDyCanBuffDB.GetDyCanBuffByType(8);
		if (dycb!=null)
		{
			StCan stc = DBManager.ShareInstance.MStCanDB.GetObjectByID(dycb.st_id);

			// This check queries the dynamic skill-tree DB directly rather than the _skillTrees
			// cache, so it does not depend on UpdateSkillTree having run.
			if (DBManager.ShareInstance.MDySkillTreeDB.GetDySkillTreeByStID(25) != null)
			{
				ret = stc.value * 2;
			}else{
				ret = stc.value;
			}


		}

		return ret;
	}
	//刷新神圣光环
	public void UpdateArtifactData()
	{
		// Skill and aura values are refreshed in GameInput. Nothing is stored in GameData itself.
		GameInput.ShareInstance.UpdateSkillData ();
	}

	public void UpdateCoinOrDiamond (string coin, int diamond)
	{
		// Parses the coin text as base 10 and forwards to the BigInteger overload.
		UpdateCoinOrDiamond (new BigInteger (coin, 10), diamond);
	}

	public void UpdateCoinOrDiamond (BigInteger coin, int diamond)
	{
		// The value -1 means "leave unchanged" for either currency. For example,
		// UpdateCoinOrDiamond(-1, 50) sets only the diamonds. Only the in-memory player info
		// changes here, with no DB write, and listeners are told that the currency changed.
		if (coin != -1) {
			_playerInfo.coin = coin;
		}
		if (diamond != -1) {
			_playerInfo.diamond = diamond;
		}

		MessageManager.ShareInstance.SendMessage (new MessageInfo (UIDefine.Message_Type_Enum.E_Currency_Change.ToString (), this));
	}
	
	public void UpdateArtifact (int artifact)
	{
		// The value -1 again means leave unchanged. The player row is still written and listeners
		// are still notified.
		if (artifact != -1) {
			_playerInfo.artifact = artifact;
		}
		
		DBManager.ShareInstance.MPlayerInfoDB.Update (_playerInfo);
		GameManager.MGameData.UpdateArtifactData ();
		MessageManager.ShareInstance.SendMessage (new MessageInfo (UIDefine.Message_Type_Enum.E_Artifact_Change.ToString (), this));
	}

	public void UpdateGateLevel (int gateLevel)
	{
		// Order: store and persist the gate, notify, then feed achievement 8 and daily tasks 8 and
		// 9 with one step each.
		_playerInfo.gateLevel = gateLevel;
		DBManager.ShareInstance.MPlayerInfoDB.Update (_playerInfo);
		MessageManager.ShareInstance.SendMessage (new MessageInfo (UIDefine.Message_Type_Enum.E_GateLevel_Change.ToString (), this));
		AchievementUIManager.UpdateAchievementState (8, new BigInteger(1));
		DailyTaskUIManager.UpdateDailyTaskState (8, 1);
		DailyTaskUIManager.UpdateDailyTaskState (9, 1);

		//每10关增加技能点
		if (gateLevel % 10 == 0 && gateLevel > GameManager.MGameData.MPlayerInfo.skillpoint_gatelevel) {
			GameManager.MGameData.MPlayerInfo.skillpoint_gatelevel = gateLevel;
			GameManager.MGameData.MPlayerInfo.skillpoint++;
			DBManager.ShareInstance.MPlayerInfoDB.Update (GameManager.MGameData.MPlayerInfo);
			MainGameTitleManager.ShareInstance.UpdateSkillTreeUIReminder();
			MainGameUIManager.ShareInstance.LeaderUIReminder();
		}
			
		// Fires on gates 1, 6, 11 and so on. It freezes game time by setting timeScale to 0 and
		// adds the scene-switching UI under the UI root.
		if ((gateLevel - 1) % 5 == 0) {
			Time.timeScale = 0;
			NGUITools.AddChild(GameManager.ShareInstance.MUIRoot,Resources.Load<GameObject>("UI/MainGame/SceneSwitching"));
		}

      		//刷新锁定的领袖
		LeaderUIManager.ShareInstance.leaderList [7].UpdateDpsSelf ();		
		// Gates 5, 15 and 30 begin a named data record. Every gate then records its own
		// completion.
		if (gateLevel == 5) {
			DataRecorder.Begin ("通过5关");
		}else if (gateLevel == 15) {
			DataRecorder.Begin ("通过15关");
		}else if (gateLevel == 30) {
			DataRecorder.Begin ("通过30关");
		}
		DataRecorder.Completed (string.Format("完成{0}关",gateLevel));
		
		// Runs after _playerInfo.gateLevel has been updated, because UpdateGuideInfo reads it.
		UpdateGuideInfo ();
		// Gate 7 opens mini panel "2" and moves the hero-creation guide forward.
		if(gateLevel == 7){
			MainGameUIManager.ShareInstance.ShowMiniSubPanel("2");
			HeroUIManager.ShareInstance.UpdateGuideCreateHero();
		}
    }

	public void UpdateGuideInfo ()
	{
		// Maps gates 1, 2, 5, 7, 10, 12 and 15 to guide steps 1 through 7. Any other gate does
		// nothing.
		if (_playerInfo.gateLevel == 1) {
			MainGameTitleManager.ShareInstance.UpdateGuideInfo (1);		
		} else if (_playerInfo.gateLevel == 2) {
			MainGameTitleManager.ShareInstance.UpdateGuideInfo (2);		
		} else if (_playerInfo.gateLevel == 5) {
			MainGameTitleManager.ShareInstance.UpdateGuideInfo (3);		
		} else if (_playerInfo.gateLevel == 7) {
			MainGameTitleManager.ShareInstance.UpdateGuideInfo (4);		
		} else if (_playerInfo.gateLevel == 10) {
			MainGameTitleManager.ShareInstance.UpdateGuideInfo (5);		
		} else if (_playerInfo.gateLevel == 12) {
			MainGameTitleManager.ShareInstance.UpdateGuideInfo (6);		
		} else if (_playerInfo.gateLevel == 15) {
			MainGameTitleManager.ShareInstance.UpdateGuideInfo (7);		
		}
	}

	//根据ID和等级等信息获得猎人的DPS
    public BigInteger GetFarmerDPSByLevel(int farmerId, int level,int quality)
    {
        // Uses the cached row for this level. Slot 1 of the values array is the quality- and
        // slot-scaled DPS.
        StFarmerUpgrade sfu=GetStFarmerUpgradeByLevel(level);
		if (sfu==null)
		{
			DebugEx.LogError("GetFarmerDPSByLevel is Null!");
		}
        BigInteger[] values=GetUpgradeFarmerDataValues(sfu,farmerId,quality);
        return values[1];
    }
    //根据ID和等级等信息获得猎人的DPS
    public BigInteger GetFarmerDPSByLevelDB(int farmerId, int level, int quality)
    {
        // Same as GetFarmerDPSByLevel, but reads the row straight from the DB and skips the
        // _farmerUpgrades cache.
        StFarmerUpgrade sfu = DBManager.ShareInstance.MStFarmerUpgradeDB.GetObjectByID(level); 
        if (sfu == null)
        {
            DebugEx.LogError("GetFarmerDPSByLevel is Null!");
        }
        BigInteger[] values = GetUpgradeFarmerDataValues(sfu,farmerId, quality);
        return values[1];
    }
    //获得某个等级消耗的猎人的金币
    public BigInteger GetFarmerCoinByLevel(int farmerId, int level,int quality)
    {
        // Slot 0 is the coin cost stored on this level's row.
        StFarmerUpgrade sfu = GetStFarmerUpgradeByLevel(level);
		if (sfu==null)
		{
			DebugEx.LogError("GetFarmerDPSByLevel is Null!");
		}
		BigInteger[] values = GetUpgradeFarmerDataValues(sfu,farmerId, quality);
        return values[0];
    }

	//获得猎人的金币
	public BigInteger GetFarmerCoinByLevel10Or100 (int farmerId, int level,int quality)
	{
		// Reads the row for level-1 and returns slot 2, which GetCoinFarmer treats as the total
		// spent to reach the given level. For a target of 30 it reads row 29. A missing row is
		// logged, and the method returns null.
		StFarmerUpgrade sfu = GetStFarmerUpgradeByLevel(level-1);
		if (sfu!=null)
		{
			BigInteger[] values = GetUpgradeFarmerDataValues(sfu,farmerId, quality);
			return values[2];
		}
		else{
			DebugEx.LogError ("GetFarmerCoinByLevel10Or100 Error");
		}
		return null;
	}
    //获得某个等级也就是数据库获得猎人的金币
    public BigInteger GetFarmerCoinByLevelDB(int farmerId, int level,int quality)
    {
        // Coin cost taken straight from the DB row, bypassing the cache.
        StFarmerUpgrade sfu = DBManager.ShareInstance.MStFarmerUpgradeDB.GetObjectByID(level);
		if (sfu==null)
		{
			DebugEx.LogError("GetFarmerCoinByLevel is Null!");
		}
		BigInteger[] values = GetUpgradeFarmerDataValues(sfu,farmerId, quality);
        return values[0];
    }

    //获得从一个等级穿越到另一个等级的需要的金币
    public BigInteger GetFarmerAllCoinByLevel(int farmerId, int startLevel, int endLevel,int quality)
    {
        // Sums the per-level costs for startLevel+1 through endLevel. For example, start 3 and end
        // 5 adds the costs stored on rows 4 and 5. If startLevel is at least endLevel, the result
        // is 0.
        BigInteger count = new BigInteger("0", 10);
        for (int i = startLevel + 1; i <= endLevel; i++)
        {
            BigInteger temp = GetFarmerCoinByLevel(farmerId, i,quality);
            count += temp;
        }
        return count;
    }
	/// <summary>
	/// Returns the level the hero can reach with number coins, or startLevel when that is
	/// unaffordable. needCoin receives the price that was tested. oneLevelCoin is always the
	/// single-level cost at startLevel.
	/// </summary>
	public int GetFarmerCanLevelUpNew(int farmerId, int startLevel, int skillLevel, BigInteger number,out BigInteger needCoin,out BigInteger oneLevelCoin,int quality)
	{
		oneLevelCoin = GetFarmerCoinByLevel(farmerId, startLevel,quality);
		needCoin = new BigInteger ("0", 10);
		int tempLevel = 0;
		// A step of 100 targets the next multiple of 100 strictly above startLevel, so 250 gives
		// 300 and 300 gives 400. The price is the total to reach the target minus the total
		// already spent at startLevel.
		if (skillLevel == 100) {
			tempLevel = (startLevel/100 + 1) * 100;
			BigInteger tempCoin = GetFarmerCoinByLevel10Or100(farmerId,tempLevel,quality);
			BigInteger preCoin = GetCoinFarmer (startLevel, farmerId,quality);
			needCoin = tempCoin-preCoin;
			if (number >= needCoin) {
				return tempLevel;
			} else {
				return startLevel;
			}
		} else if (skillLevel == 10) {
			// A step of 10 works the same way. For example, start 23 targets 30, and needCoin is
			// the total at 30 minus GetCoinFarmer(23).
			tempLevel = (startLevel/10 + 1) * 10;
			BigInteger tempCoin = GetFarmerCoinByLevel10Or100(farmerId,tempLevel,quality);
			BigInteger preCoin = GetCoinFarmer (startLevel, farmerId,quality);
			needCoin = tempCoin-preCoin;
			if (number >= needCoin) {
				return tempLevel;
			} else {
				return startLevel;
			}
		}else{
			// Any other step value buys one level, priced at the cost stored on startLevel's row.
			tempLevel = startLevel + 1;
			BigInteger tempCoin = GetFarmerCoinByLevel (farmerId, startLevel,quality);
			needCoin = tempCoin;
			if (number >= tempCoin)
				return tempLevel;
			else {
				return startLevel;
			}
		}
	}

	/// <summary>
	/// This rebuilds what was spent to reach level. It takes the cumulative cost at the last
	/// multiple of ten, then adds single-level costs from there up to level-1. For level 23 that is
	/// the total at 20 plus the costs of levels 20, 21 and 22.
	/// </summary>
	private BigInteger GetCoinFarmer(int level,int farmerId,int quality){
		// Integer division rounds down to the last multiple of ten, so 23 gives 20 and 7 gives 0.
		int count = level / 10 * 10;
		BigInteger preCoin = null;
		if (count == 0)
			preCoin = new BigInteger ("0", 10);
		else
			preCoin = GetFarmerCoinByLevel10Or100 (farmerId, count,quality);
		if (count == level)
			return preCoin;
		// Totals count from level 1 (recruiting at level 0 is not in them), so below ten the costs start at 1.
		if (count == 0)
			count = 1;
		// Adds the costs of levels count through level-1, one at a time.
		while (count<level) {
			BigInteger temp = GetFarmerCoinByLevel (farmerId, count,quality);	
			preCoin = preCoin + temp;
			count++;
		}
		return preCoin;

	}

    //获得技能可以升级的等级
    public int GetSkillCanLevelUp(int startLevel, BigInteger number,out BigInteger needCoin, out BigInteger needDps, out BigInteger oneLevelCoin)
    {
        // Greedily buys one skill level after another until the next one is unaffordable, then
        // returns the first unbought level. For example, start 5 with 100 coins and costs of 40,
        // 50 and 30 goes 60, 10, then -20, so it returns 7 with needCoin 90.
        oneLevelCoin = new BigInteger("0", 10);
        needCoin = new BigInteger("0", 10);
        needDps = new BigInteger("0", 10);
        int ret = startLevel;
        // Works on a copy, so the caller's number is not reduced.
        BigInteger rNumber = new BigInteger(number);

        BigInteger tmpCoin = null;
        BigInteger tmpDps = null;
        while (true)
        {
            UpgradeSkillData usd = GetUpgradeSkillDataByLevel(ret);
            BigInteger[] bis = GetClickSkillValue(usd);

            tmpCoin = bis[0];
            tmpDps = bis[1];
            rNumber -= tmpCoin;
            if (rNumber < 0)
            {
                // oneLevelCoin is set only when not even the first level could be paid. Otherwise
                // it stays 0.
                if (ret == startLevel)
                {
                    oneLevelCoin = tmpCoin;
                }
                break;
            }
            needCoin += tmpCoin;
            needDps += tmpDps;
            ret++;
        }
        return ret;
    }

    //获得技能可以升级的等级
    public int GetSkillCanLevelUp(int startLevel, BigInteger number, out BigInteger needCoin, out BigInteger needDps, int maxLevel, out BigInteger oneLevelCoin)
    {
        // Same greedy loop as the overload above, with a level cap. For example, start 8 and
        // maxLevel 10 with plenty of coins returns 10.
        oneLevelCoin = new BigInteger("0", 10);
        needCoin = new BigInteger("0", 10);
        needDps = new BigInteger("0", 10);
        int ret = startLevel;
        BigInteger rNumber = new BigInteger(number);

        BigInteger tmpCoin = null;
        BigInteger tmpDps = null;
        while (true)
        {
            UpgradeSkillData usd = GetUpgradeSkillDataByLevel(ret);
            BigInteger[] bis = GetClickSkillValue(usd);

            tmpCoin = bis[0];
            tmpDps = bis[1];
            rNumber -= tmpCoin;
            if (rNumber < 0)
            {
                if (ret == startLevel)
                {
                    oneLevelCoin = tmpCoin;
                }
                break;
            }
            needCoin += tmpCoin;
            needDps += tmpDps;
            ret++;
            // The cap is checked only after a level has been bought and counted.
            if (ret >= maxLevel)
            {
                break;
            }
        }
        return ret;
    }

    public BigInteger[] GetSkillNextCoin(int startLevel)
    {
        // Returns the cost and value of the single level at startLevel, with the same column pair
        // as GetClickSkillValue.
        BigInteger[] bis = new BigInteger[2];
        UpgradeSkillData usd = GetUpgradeSkillDataByLevel(startLevel);
        BigInteger[] values = GetClickSkillValue(usd);

        bis[0] = values[0];
        bis[1] = values[1];

        return bis;
    }

    //获得猎人升级的DPS增加的值
    public BigInteger GetFarmerAddDPSByLevel(int farmerId, int startLevel,int endLevel, int quality)
    {
        // DPS gained between two levels, both read through the cached upgrade rows. For example,
        // 1050 at the end level minus 840 at the start gives 210.
        BigInteger startValue = GetFarmerDPSByLevel(farmerId,startLevel,quality);
        BigInteger endValue = GetFarmerDPSByLevel(farmerId, endLevel, quality);
        return endValue-startValue;
    }

    //更新猎人等级
    public void UpdateFarmerLevel(int farmerId, int level)
    {
		StFarmer tempSf = DBManager.ShareInstance.MStFarmerDB.GetObjectByID(farmerId);

        DyFarmer tempDf = DBManager.ShareInstance.MDyFarmerDB.GetObjectByID(farmerId);
		
		// The old level is captured before the rows are overwritten, because the threshold checks
		// below compare old with new.
		int oldLevel = tempDf.level;
		int nowLevel = level;

		Debug.Log (tempDf.level + " " + level);

        tempSf.level = level;
        tempDf.level = level;
        // Only the dynamic row is persisted. The level cache and attack cache are then refreshed
        // from the new level.
        DBManager.ShareInstance.MDyFarmerDB.Update(tempDf);

        UpdateFarmerLevelCache(farmerId, level);

        UpdateFarmerAttack(farmerId, level, tempSf.quality);

		GameLogin3D.ShareInstance.UpdateHeros(tempSf,oldLevel,nowLevel);

		bool isUpdateSkill = false;
		// Refreshes skill data only when a level crosses upward: hero 1 at 20 or 100, hero 2 at
		// 80, hero 10 at 20. Here && binds tighter than ||, and lowering a level never triggers
		// it.
		if (farmerId == 1 && oldLevel < 20 && nowLevel >= 20 || farmerId == 1 && oldLevel < 100 && nowLevel >= 100) {
			isUpdateSkill = true;
		}
		if (farmerId == 2 && oldLevel < 80 && nowLevel >= 80) {
			isUpdateSkill = true;
		}
		if (farmerId == 10 && oldLevel < 20 && nowLevel >= 20) {
			isUpdateSkill = true;
		}

		//刷新神圣光环
		if(isUpdateSkill){
			GameInput.ShareInstance.UpdateSkillData();
		}


		//野蛮人等级2
		if (farmerId == 1 && nowLevel >= 2 && oldLevel <= 1 && GuideManager.ShareInstance.GuideIndex == 4) {
			GuideManager.ShareInstance.SaveGuideIndex(5);
			GuideManager.ShareInstance.GuideShowNext ();
		}

		// The message carries the hero id, so listeners can update just that hero.
		MessageManager.ShareInstance.SendMessage (new MessageInfo (UIDefine.Message_Type_Enum.E_FarmerLevelUpdate.ToString (), this, farmerId));
    }

    //更新猎人等级
    public void UpdateFarmerCreate(int farmerId, int level)
    {
		// Like UpdateFarmerLevel, but it also increments the dynamic row's count, which
		// GetAllHeroDps turns into the duplicate-hero bonus. It does not set the static row's
		// level, update the 3D heroes or advance the guide, and it sends a creation message
		// instead.
		StFarmer tempSf = DBManager.ShareInstance.MStFarmerDB.GetObjectByID(farmerId);
        DyFarmer tempDf = DBManager.ShareInstance.MDyFarmerDB.GetObjectByID(farmerId);
		
		int oldLevel = tempDf.level;
		int nowLevel = level;
	
        tempDf.level = level;
        tempDf.count++;
        DBManager.ShareInstance.MDyFarmerDB.Update(tempDf);
        UpdateFarmerLevelCache(farmerId, level);
        UpdateFarmerAttack(farmerId, level, tempSf.quality);
		bool isUpdateSkill = false;
		if (farmerId == 1 && oldLevel < 20 && nowLevel >= 20 || farmerId == 1 && oldLevel < 100 && nowLevel >= 100) {
			isUpdateSkill = true;
		}
		if (farmerId == 2 && oldLevel < 80 && nowLevel >= 80) {
			isUpdateSkill = true;
		}
		if (farmerId == 10 && oldLevel < 20 && nowLevel >= 20) {
			isUpdateSkill = true;
		}
		//刷新神圣光环
		if(isUpdateSkill){
			GameInput.ShareInstance.UpdateSkillData();
		}
		MessageManager.ShareInstance.SendMessage (new MessageInfo (UIDefine.Message_Type_Enum.E_FarmerCreate.ToString (), this, farmerId));
    }
	//更新领袖技能等级
	public void UpdateLeaderSkillLevel(int id,int level){
		DyLeaderSkill dys = DBManager.ShareInstance.MDyLeaderSkillDB.GetObjectByID (id);
		// Unlock checks run before the row is written. They compare the stored level, or 0 when
		// there is no row, with the new one.
		AutoUnLockLeaderSkill (dys == null ? 0 : dys.level, level);
		if (dys != null) {
			dys.level = level;
			// A null or empty usetime is stored as an empty string before Update.
			if(string.IsNullOrEmpty(dys.usetime))
				dys.usetime = string.Empty;
			DBManager.ShareInstance.MDyLeaderSkillDB.Update (dys);
		} else {
			// A new row gets only its level set before Insert.
			DyLeaderSkill dyls = new DyLeaderSkill();
			dyls.level = level;
			DBManager.ShareInstance.MDyLeaderSkillDB.Insert(dyls);
		}
		//刷新神圣光环
		GameInput.ShareInstance.UpdateSkillData();
		MessageManager.ShareInstance.SendMessage (new MessageInfo (UIDefine.Message_Type_Enum.E_LeaderSkillLevelUp.ToString (), this,id));
		// Guide step 3 moves to 4 when leader skill 1 reaches level 2.
		if (id == 1 && level == 2 && GuideManager.ShareInstance.GuideIndex == 3) {
			GuideManager.ShareInstance.SaveGuideIndex(4);
			GuideManager.ShareInstance.GuideShowNext (); 
		}
	}

	//通过猎人ID获得攻击力
	public BigInteger GetFarmerAttack(int farmerId)
	{
		BigInteger ret = null;
		// A hero with no cached attack gives a new zero, never null.
		if (_farmerAttack.TryGetValue(farmerId, out ret))
		{
			return ret;
		}
		return new BigInteger("0", 10);
	}

	public void UpdateFarmerAttack()
	{
		// Recomputes the DPS of every cached hero from its cached level and quality, adding or
		// overwriting each entry.
		Dictionary<int, StFarmer> sfs = GetFarmerCache();
		foreach (KeyValuePair<int, StFarmer> item in sfs)
		{
			int key = item.Key;
			StFarmer value = item.Value;
			BigInteger dps = GameManager.MGameData.GetFarmerDPSByLevel(key, value.level,value.quality);
			if (_farmerAttack.ContainsKey(key))
			{
				_farmerAttack[key] = dps;
			}
			else
			{
				_farmerAttack.Add(key, dps);
			}
		}
	}

	public void UpdateFarmerAttack(int farmerId, int level, int quality)
	{
		// Single-hero version, used after a level change so the other entries stay as they are.
		BigInteger dps = GameManager.MGameData.GetFarmerDPSByLevel(farmerId, level, quality);
		if (_farmerAttack.ContainsKey(farmerId))
		{
			_farmerAttack[farmerId] = dps;
		}
		else
		{
			_farmerAttack.Add(farmerId, dps);
		}
	}

	public void ChangeHeroUILevel (int level, bool isHeroUI = false)
	{
		// Both board fields receive the raw level value, whatever it is.
		MonoSingleton<BoardData>.ShareInstance.heroChangeLv = level;
		MonoSingleton<BoardData>.ShareInstance.skillChangeLv = level;
		int temp = 0;
		// Only the values 1, 10, 100 and 999999 map to button slots 1 to 4. The highlighted button
		// is child temp-1 of the button grid, so level must be one of these four values.
		switch (level) {
			case 1:
				temp = 1;
				break;
			case 10:
				temp = 2;
				break;
			case 100:
				temp = 3;
				break;
			case 999999:
				temp = 4;
				break;
		}
		
		if (isHeroUI) {
			// With isHeroUI the leader panel is updated and the hero id is reset. Otherwise the
			// hero panel is updated.
			HeroUIManager.updateHeroId = 0;
			LeaderUIManager.ShareInstance.currentUpgradeType = (LeaderUIManager.UpgradeType)temp;
			LeaderUIManager.ShareInstance ["select"].Set (LeaderUIManager.ShareInstance ["upgradebtngrid"].target.transform.GetChild (temp - 1).localPosition);		
		} else {
			HeroUIManager.ShareInstance.currentUpgradeType = (HeroUIManager.UpgradeType)temp;
			HeroUIManager.ShareInstance ["select"].Set (HeroUIManager.ShareInstance ["upgradebtngrid"].target.transform.GetChild (temp - 1).localPosition);
		}

		MessageManager.ShareInstance.SendMessage (new MessageInfo (UIDefine.Message_Type_Enum.E_FarmerUILevelChange.ToString (), this, level));
	}

    public UpgradeData GetUpgradeDataByLevel(int level)
    {
        // Out-of-range levels are logged, and execution continues.
        if (level > 3500 || level <= 0)
        {
            DebugEx.LogError("GetUpgradeDataByLevel Error");
        }
        // The window is reloaded when it is empty or when the level lies outside its first and
        // last id.
        bool isMethod = false;
        if (_allUpgradeDatas.Count == 0)
        {
            isMethod = true;
        }
        else if (level < _allUpgradeDatas[0].id || level > _allUpgradeDatas[_allUpgradeDatas.Count - 1].id)
        {
            isMethod = true;
        }
        if (isMethod)
        {
            // Loads up to 50 rows starting at offset level-1. The index below assumes row ids run
            // one by one from the first id. For example, level 120 loads rows starting at id 120
            // and then reads index 0.
            _allUpgradeDatas = DBManager.ShareInstance.MUpgradeDataDB.GetRows(level - 1, 50);
        }
        int min = _allUpgradeDatas[0].id;
        int index = level - min;
        return _allUpgradeDatas[index];
    }

    public UpgradeSkillData GetUpgradeSkillDataByLevel(int level)
    {
        // Levels above 4000 are only logged. Whatever the DB returns, null included, is cached for
        // that level.
        if (level > 4000)
        {
            DebugEx.LogError("GetUpgradeDataByLevel Error");
        }
        if (_allUpgradeSkillDatas.ContainsKey(level))
        {
            return _allUpgradeSkillDatas[level];
        }
        UpgradeSkillData d = DBManager.ShareInstance.MUpgradeSkillDataDB.GetObjectByID(level);
        _allUpgradeSkillDatas.Add(level, d);
        return d;
    }
    //获得某个等级对应的所有猎人的数据
    public StFarmerUpgrade GetStFarmerUpgradeByLevel(int level)
    {
        // Levels above 2000 are only logged. Later calls for the same level get the cached row,
        // including a null one.
        if (level > 2000)
        {
            DebugEx.LogError("GetStFarmerUpgradeByLevel Error");
        }
        if (_farmerUpgrades.ContainsKey(level))
        {
            return _farmerUpgrades[level];
        }
        StFarmerUpgrade d = DBManager.ShareInstance.MStFarmerUpgradeDB.GetObjectByID(level);
        _farmerUpgrades.Add(level, d);
        return d;
    }
    //计算技能点击后的金币和伤害
    public BigInteger[] GetClickSkillValue(UpgradeSkillData usd)
    {
        // Slot 0 is the coin cost and slot 1 is the value gained, both taken directly from the
        // row.
        BigInteger[] ret = new BigInteger[2];
        ret[0] = usd.skill1coin;
        ret[1] = usd.skill1value;
        return ret;
    }
    //获得猎人提升的属性
    public BigInteger[] GetUpgradeFarmerDataValues(StFarmerUpgrade sfu, int heroId,int quality)
    {	
        // Slot 0 is the level's coin cost, slot 1 is the scaled DPS, and slot 2 is the
        // cumulative-cost column. Quality 1 to 4 selects the column set. Any other quality is
        // logged, and the array is returned with all three slots null.
        BigInteger[] ret = new BigInteger[3];
        // For example, hero 7 uses index 6, which is 1.05. A table DPS of 1000 then becomes 1050
        // after the BigNumber multiply and ToIntString.
        float rate = heroRates[(heroId-1)%10];
        if (quality == 1)
        {
            ret[0] = new BigInteger(sfu.hero1coin);
            ret[1] = new BigInteger((new BigNumber(sfu.hero1dps.ToString())*new BigNumber(rate.ToString())).ToIntString(), 10);
            ret[2] = new BigInteger(sfu.hero1_10Level);
        }
        else if (quality == 2)
        {
            ret[0] = new BigInteger(sfu.hero2coin);
            ret[1] = new BigInteger((new BigNumber(sfu.hero2dps.ToString())*new BigNumber(rate.ToString())).ToIntString(), 10);
            ret[2] = new BigInteger(sfu.hero2_10Level);
        }
        else if (quality == 3)
        {
            ret[0] = new BigInteger(sfu.hero3coin);
            ret[1] = new BigInteger((new BigNumber(sfu.hero3dps.ToString())*new BigNumber(rate.ToString())).ToIntString(), 10);
            ret[2] = new BigInteger(sfu.hero3_10Level);
        }
        else if (quality == 4)
        {
            ret[0] = new BigInteger(sfu.hero4coin);
            ret[1] = new BigInteger((new BigNumber(sfu.hero4dps.ToString())*new BigNumber(rate.ToString())).ToIntString(), 10);
            ret[2] = new BigInteger(sfu.hero4_10Level);
        }
        else
        {
            DebugEx.LogError("GetUpgradeFarmerDataValues Error!");
        }
        return ret;
    }
    //获得当前所有角色伤害
    public BigNumber GetAllHeroDps()
    {
        // heroconfig is a comma list of 1-based positions in the dynamic hero list. Only heroes
        // whose position appears there add DPS.
        string[] arrs = GameManager.MGameData.MPlayerInfo.heroconfig.Split(',');
        List<string> listf = new List<string>(arrs);
        BigNumber allHeroDps = new BigNumber("0.0");

        List<DyFarmer> tempDyFarmers = DBManager.ShareInstance.MDyFarmerDB.GetAllFarmers();

        float otherHeroValue = 0;
        for (int i = 0; i < tempDyFarmers.Count; i++)
        {
            // Each extra copy of a hero adds a bonus set by its list position. Positions 0 to 9
            // add 0.01, 10 to 19 add 0.02, 20 to 29 add 0.03, 30 to 49 add 0.05, and 50 to 59 add
            // 0.06. For example, a hero at index 12 with count 3 adds 0.04.
            float tempHeroValue = (((i / 10) + 1) == 4) ? 0.05f : ((i / 10) + 1) / 100f;
            if (tempDyFarmers[i].count > 1)
            {
                // Every owned hero feeds this shared bonus, whether or not it is in heroconfig,
                // and the sum is then added to every counted hero.
                otherHeroValue += tempHeroValue * (tempDyFarmers[i].count - 1);
            }
        }

        for (int i = 0; i < tempDyFarmers.Count; i++)
        {
            if (!listf.Contains((i + 1).ToString()))
            {
                continue;
            }
            DyFarmer tempDyFarmer = tempDyFarmers[i];
            StFarmer tempStFarmer = DBManager.ShareInstance.MStFarmerDB.GetObjectByID(tempDyFarmer.st_id);
            // Heroes at level 0 contribute nothing.
            if (tempDyFarmer != null && tempDyFarmer.level != 0)
            {
                BigInteger baseDps = GameManager.MGameData.GetFarmerDPSByLevel(tempDyFarmer.st_id, tempDyFarmer.level, tempStFarmer.quality);
                // Appending ".0" turns the integer DPS into a decimal BigNumber string.
                BigNumber baseDpsNumber = new BigNumber(baseDps.ToString() + ".0");
                float hsd = 0;

                //计算该英雄总dps
                if (tempStFarmer.type.Equals("物理"))
                {
                    //装备 物理物攻 全英雄
                    float equipPhyHeroValue = DBManager.ShareInstance.MDyEquipmentDB._allHeroValue;
                    //装备 全属性物攻 全英雄
                    float equipAllHeroValue = DBManager.ShareInstance.MDyEquipmentDB._allAttackValue;                                         
                    //装备 全属性物攻 物理英雄
                    float equipPhyHeroValueRate = DBManager.ShareInstance.MDyEquipmentDB._physicHeroValue;
                    //神器 物理加成 猎人攻击 全英雄
                    float artPhyHeroValue = DBManager.ShareInstance.MDyArtifactDB._allHeroValue;
                    //神器 全物理加成 全英雄
                    float artAllAttckValue = DBManager.ShareInstance.MDyArtifactDB._allAttackValue;
                    //神器 物攻猎人加成 物理英雄
                    float artPhyHeroValueRate = DBManager.ShareInstance.MDyArtifactDB._physicHeroValue;
                    // Six equipment and artifact bonuses are summed additively. Other hero types
                    // take the magic fields in place of the physical ones.
                    hsd = equipPhyHeroValue + equipAllHeroValue + equipPhyHeroValueRate + artPhyHeroValue + artAllAttckValue + artPhyHeroValueRate;
                }
                else 
                {
                    //装备 魔法物攻 全英雄
                    float equipMagicHeroValue = DBManager.ShareInstance.MDyEquipmentDB._allHeroValue;
                    //装备 全属性物攻 全英雄
                    float equipAllHeroValue = DBManager.ShareInstance.MDyEquipmentDB._allAttackValue;
                    //装备 魔法物攻 魔法英雄
                    float equipMagicHeroValueRate = DBManager.ShareInstance.MDyEquipmentDB._magicHeroValue;
                    //神器 物理加成 猎人攻击 全英雄
                    float artPhyHeroValue = DBManager.ShareInstance.MDyArtifactDB._allHeroValue;
                    //神器 全物理加成 全英雄
                    float artAllAttckValue = DBManager.ShareInstance.MDyArtifactDB._allAttackValue;
                    //神器 魔攻猎人加成 魔法英雄
                    float artPhyHeroValueRate = DBManager.ShareInstance.MDyArtifactDB._magicHeroValue;
                    hsd = equipMagicHeroValue + equipAllHeroValue + equipMagicHeroValueRate + artPhyHeroValue + artAllAttckValue + artPhyHeroValueRate;
                }
                float heroSTValue = GameManager.MGameData.GetHeroSkillTree();
                float clickHeroBuff = GameInput.ShareInstance.clickHeroBuff;

                // For example, a skill-tree sum of 0.2, a click buff of 0.1, an hsd of 0.3, a can
                // buff of 0.05, no daily buff and a duplicate bonus of 0.04 give a rate of 1.69. A
                // base DPS of 1000 then gives 1690.
                float rate = 1 + heroSTValue + clickHeroBuff + hsd;

                rate += MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetClickHeroAttack();

                // The daily task buff adds a flat 1.5 to the rate.
                if (DailyTaskUIManager.dailyTaskBuff4)
                {
                    rate += 1.5f;
                }
                //重复获得的英雄增加全伤害
                rate += otherHeroValue;
                BigNumber tempReval = baseDpsNumber * new BigNumber(rate.ToString());

                allHeroDps += tempReval;
            }
        }

        return allHeroDps;
    }
    //同样的方法 增加返回所有英雄DPS
    public BigNumber GetAllHeroDps(out Dictionary<int, float> attackLvs)
    {
        // Same DPS total as the overload above, but it also reports each counted hero's share of
        // the team total, keyed by static hero id.
        string[] arrs = GameManager.MGameData.MPlayerInfo.heroconfig.Split(',');
        List<string> listf = new List<string>(arrs);
        attackLvs = new Dictionary<int, float>();
        Dictionary<int, BigNumber> tempHeroDps = new Dictionary<int, BigNumber>();
        BigNumber allHeroDps = new BigNumber("0.0");
        List<DyFarmer> tempDyFarmers = DBManager.ShareInstance.MDyFarmerDB.GetAllFarmers();

        float otherHeroValue = 0;
        for (int i = 0; i < tempDyFarmers.Count; i++)
        {
            float tempHeroValue = (((i / 10) + 1) == 4) ? 0.05f : ((i / 10) + 1) / 100f;
            if (tempDyFarmers[i].count > 1)
            {
                otherHeroValue += tempHeroValue * (tempDyFarmers[i].count - 1);
            }
        }

        for (int i = 0; i < tempDyFarmers.Count; i++)
        {
            if (!listf.Contains((i + 1).ToString()))
            {
                continue;
            }
            DyFarmer tempDyFarmer = tempDyFarmers[i];
            StFarmer tempStFarmer = DBManager.ShareInstance.MStFarmerDB.GetObjectByID(tempDyFarmer.st_id);
            if (tempDyFarmer != null && tempDyFarmer.level != 0)
            {
                BigInteger baseDps = GameManager.MGameData.GetFarmerDPSByLevel(tempDyFarmer.st_id, tempDyFarmer.level, tempStFarmer.quality);
                BigNumber baseDpsNumber = new BigNumber(baseDps.ToString() + ".0");

                float hsd = 0;
                if (tempStFarmer.type.Equals("物理"))
                {
                    //装备 物理物攻 全英雄
                    float equipPhyHeroValue = DBManager.ShareInstance.MDyEquipmentDB._allHeroValue;
                    //装备 全属性物攻 全英雄
                    float equipAllHeroValue = DBManager.ShareInstance.MDyEquipmentDB._allAttackValue;
                    //装备 全属性物攻 物理英雄
                    float equipPhyHeroValueRate = DBManager.ShareInstance.MDyEquipmentDB._physicHeroValue;
                    //神器 物理加成 猎人攻击 全英雄
                    float artPhyHeroValue = DBManager.ShareInstance.MDyArtifactDB._allHeroValue;
                    //神器 全物理加成 全英雄
                    float artAllAttckValue = DBManager.ShareInstance.MDyArtifactDB._allAttackValue;
                    //神器 物攻猎人加成 物理英雄
                    float artPhyHeroValueRate = DBManager.ShareInstance.MDyArtifactDB._physicHeroValue;
                    hsd = equipPhyHeroValue + equipAllHeroValue + equipPhyHeroValueRate + artPhyHeroValue + artAllAttckValue + artPhyHeroValueRate;
                }
                else
                {
                    //装备 魔法物攻 全英雄
                    float equipMagicHeroValue = DBManager.ShareInstance.MDyEquipmentDB._allHeroValue;
                    //装备 全属性物攻 全英雄
                    float equipAllHeroValue = DBManager.ShareInstance.MDyEquipmentDB._allAttackValue;
                    //装备 魔法物攻 魔法英雄
                    float equipMagicHeroValueRate = DBManager.ShareInstance.MDyEquipmentDB._magicHeroValue;
                    //神器 物理加成 猎人攻击 全英雄
                    float artPhyHeroValue = DBManager.ShareInstance.MDyArtifactDB._allHeroValue;
                    //神器 全物理加成 全英雄
                    float artAllAttckValue = DBManager.ShareInstance.MDyArtifactDB._allAttackValue;
                    //神器 魔攻猎人加成 魔法英雄
                    float artPhyHeroValueRate = DBManager.ShareInstance.MDyArtifactDB._magicHeroValue;
                    hsd = equipMagicHeroValue + equipAllHeroValue + equipMagicHeroValueRate + artPhyHeroValue + artAllAttckValue + artPhyHeroValueRate;	
                }
                float heroSTValue = GameManager.MGameData.GetHeroSkillTree();
                float clickHeroBuff = GameInput.ShareInstance.clickHeroBuff;

                float rate = 1 + heroSTValue + clickHeroBuff + hsd;

                rate += MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetClickHeroAttack();

				if (DailyTaskUIManager.dailyTaskBuff4)
				{
					rate += 1.5f;
				}

                rate += otherHeroValue;
                BigNumber tempReval = baseDpsNumber * new BigNumber(rate.ToString());
                allHeroDps += tempReval;
                // Keyed by static hero id, so Add throws if two counted dynamic rows share an
                // st_id.
                tempHeroDps.Add(tempStFarmer.id, tempReval);
            }
        }
        BigNumber dps = new BigNumber(allHeroDps.ToString());
        foreach (KeyValuePair<int, BigNumber> item in tempHeroDps)
        {
            // Both values are cut to their integer parts and given ".01", so a zero team total
            // cannot divide by zero. For example, 1690 out of 3380 gives about 0.5.
            BigNumber heroDps = new BigNumber(item.Value.ToIntString() + ".01");
            BigNumber teamDps = new BigNumber(dps.ToIntString() + ".01");
            float lv = float.Parse((heroDps / teamDps).ToString());
            attackLvs.Add(item.Key, lv);
        }
        return allHeroDps;
    }

    /// <summary>
    /// 自动解锁的领袖技能
    /// 
    /// 战意：狂热-出征（5） 鼓舞-森罗万象（20）
    /// 诅咒：咆哮-大地之力（50）超越-极致之力（80）
    /// 天灾：暴风雨-天界之力（120）黑暗侵蚀-连锁死亡（150）
    /// </summary>
    /// <param name="oldlevel">Oldlevel.</param>
    /// <param name="nowLevel">Now level.</param>
    public void AutoUnLockLeaderSkill(int oldlevel, int nowLevel)
    {
        // Only the first threshold crossed, in the order 5, 20, 50, 80, 120, 150, chooses the
        // popup type. A jump from 3 to 25 crosses 5 and 20, yet skilltype is 2.
        bool crossed = false;
        int skilltype = 0;
        if (oldlevel < 5 && nowLevel >= 5)
        {
            crossed = true;
            skilltype = 2;
        }
        else if (oldlevel < 20 && nowLevel >= 20)
        {
            crossed = true;
            skilltype = 3;
        }
        else if (oldlevel < 50 && nowLevel >= 50)
        {
            crossed = true;
            skilltype = 4;
        }
        else if (oldlevel < 80 && nowLevel >= 80)
        {
            crossed = true;
            skilltype = 5;
        }
        else if (oldlevel < 120 && nowLevel >= 120)
        {
            crossed = true;
            skilltype = 6;
        }
        else if (oldlevel < 150 && nowLevel >= 150)
        {
            crossed = true;
            skilltype = 7;
        }

        if (crossed)
        {
            // Restricts the unlock to leader skills 2 through 7 in the static table.
            List<StLeaderSkill> stls = DBManager.ShareInstance.MStLeaderSkillDB.GetObjectsBywheresql("id>=2 and id<=7");
            for (int i = 0; i < stls.Count; i++)
            {
                // Every skill in that range whose unlock level is at or below nowLevel gets its
                // dynamic row set to level 1. This assumes that row exists.
                if (nowLevel >= stls[i].unlocklevel)
                {
                    DyLeaderSkill dys = DBManager.ShareInstance.MDyLeaderSkillDB.GetObjectByID(stls[i].id);
                    dys.level = 1;
                    DBManager.ShareInstance.MDyLeaderSkillDB.Update(dys);
                    // The popup for each skill id appears only once per device, tracked by the
                    // PlayerPrefs key "sk" plus the id. All popups shown in one call use the same
                    // skilltype.
                    if (PlayerPrefs.GetInt("sk" + stls[i].id, 0) == 0) 
					{
						PlayerPrefs.SetInt("sk" + stls[i].id, 1);
                        UnlockSkillPopup.ShowUnlockSkillPopup(skilltype);
                    }
                    MainGameUIManager.ShareInstance.UpdateLeaderSkillCtrl(stls[i].id, dys);
                }
            } 
        }
    }
}

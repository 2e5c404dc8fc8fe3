using UnityEngine;

/// <summary>
/// Starts at 1, so a value of 0 matches no artifact upgrade.
/// </summary>
public enum UpdateArtifact_Enum
{
	/// <summary>
	/// 指针所有高级别数值
	/// </summary>
	E_AllClickValue=1,
	/// <summary>
	/// 战士数值提高
	/// </summary>
	E_PhysicHeroValue,
	/// <summary>
	/// 魔法师数值提高
	/// </summary>
	E_MagicHeroValue,
	/// <summary>
	/// 金币战利品加成提高
	/// </summary>
	E_coinAddValue,
	/// <summary>
	/// 全部英雄提高数值
	/// </summary>
	E_allHeroValue,
	/// <summary>
	/// 全部倍数
	/// </summary>
	E_allAttackValue,
	/// <summary>
	/// 单击攻击力
	/// </summary>
	E_clickAttackValue,
	/// <summary>
	/// 怪物HP下降
	/// </summary>
	E_hpSub,
	/// <summary>
	/// 技能时间减少
	/// </summary>
	E_skillTimeSub,
	/// <summary>
	/// 英雄暴击率
	/// </summary>
	E_criticalValue,
	/// <summary>
	/// 技能时间延长
	/// </summary>
	E_skillTimeLife,
	/// <summary>
	/// 武器提高
	/// </summary>
	E_weaponWearValue,
	/// <summary>
	/// 战甲提高
	/// </summary>
	E_clothWearValue,
	/// <summary>
	/// 披风提高
	/// </summary>
	E_scapulaWearValue,
	/// <summary>
	/// 有光提高
	/// </summary>
	E_lightWearValue,
	/// <summary>
	/// 翅膀提高
	/// </summary>
	E_wingWearValue,
	/// <summary>
	/// 获取额外成就
	/// </summary>
	E_investValue,
	/// <summary>
	/// 金币球存在时间延长
	/// </summary>
	E_goldpointTime,
	/// <summary>
	/// 金币球倍数增加
	/// </summary>
	E_goldpointValue,
	/// <summary>
	/// 英雄疯狂射击
	/// </summary>
	E_pointStormTime,
	/// <summary>
	/// 英雄疯狂
	/// </summary>
	E_crazyManTime,
    /// <summary>
    /// 10级以上的英雄提升
    /// </summary>
    E_10lv,
    /// <summary>
    /// 转生
    /// </summary>
    E_resetPoint,
    /// <summary>
    /// boss金币掉落的多少
    /// </summary>
    E_bossCoinDrop,
}

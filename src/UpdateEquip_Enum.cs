using UnityEngine;

/// <summary>
/// 添加属性
/// </summary>
public enum UpdateEquip_Enum
{
	/// <summary>
	/// E_None keeps value 0 for no bonus, so the values here are one higher than the same names in
	/// UpdateArtifact_Enum.
	/// </summary>
	E_None,
	/// <summary>
	/// 物理英雄属性增加
	/// </summary>
	E_PhysicHeroValue,
	/// <summary>
	/// 魔法英雄属性增加
	/// </summary>
	E_MagicHeroValue,
	/// <summary>
	/// 金币加成
	/// </summary>
	E_CoinAddValue,
	/// <summary>
	/// 英雄属性加成
	/// </summary>
	E_AllHeroValue,
	/// <summary>
	/// 所有攻击加成
	/// </summary>
	E_AllAttackValue,
	/// <summary>
	/// 点击攻击
	/// </summary>
	E_ClickAttackValue,
	/// <summary>
	/// 怪物HP下降
	/// </summary>
	E_HpSub,
	/// <summary>
	/// 技能时间减少
	/// </summary>
	E_SkillTimeSub,
	/// <summary>
	/// 暴击率增加
	/// </summary>
	E_CriticalValue,
	
}

using UnityEngine;
/// <summary>
/// 更新
/// </summary>
 public enum UpdateInput_Type_Enum
{
	/// <summary>
	/// 点击攻击提升
	/// </summary>
	E_ClickAttack,
	/// <summary>
	/// 英雄攻击提升
	/// </summary>
	E_HeroAttack,
	/// <summary>
	/// 额外金币提升
	/// </summary>
	E_ExtraGold,
	/// <summary>
	/// 暴击提升
	/// </summary>
	E_Critical,
	/// <summary>
	/// 获取金币数量提升
	/// </summary>
	E_PickupCoin,
	/// <summary>
	/// 对僵尸HP减少
	/// </summary>
	E_SubZombieHp,
	/// <summary>
	/// 技能提升
	/// </summary>
	E_SkillLifeTime,
    /// <summary>
    /// 10级以上的英雄Buff
    /// </summary>
    E_10Lv,
    
}

using UnityEngine;

 /// <summary>
/// Buff类型
/// </summary>
 public enum Buff_Type_Enum{
	/// <summary>
	/// 暴击
	/// </summary>
	E_Cri,
    /// <summary>
    /// 金币
    /// </summary>
    E_Gold,
    /// <summary>
    /// 攻击力
    /// </summary>
    E_Attack,
	/// <summary>
	/// 范围
	/// </summary>
	E_Range,
}

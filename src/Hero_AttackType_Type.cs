using UnityEngine;

/// <summary>
/// 攻击类型
/// </summary>
 public enum Hero_AttackType_Type{
    /// <summary>
    /// 物理
    /// </summary>
    E_Physic,
    /// <summary>
    /// 魔法
    /// </summary>
    E_Magic
}

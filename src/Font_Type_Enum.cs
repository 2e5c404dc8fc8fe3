using UnityEngine;

/// <summary>
/// 字体类型
/// </summary>
public enum Font_Type_Enum
{
    /// <summary>
    /// 金币
    /// </summary>
    E_Gold,
	/// <summary>
	/// 暴击
	/// </summary>
	E_Cri,
	/// <summary>
	/// 普通
	/// </summary>
	E_Nor
}

using UnityEngine;

/// <summary>
/// 逻辑状态
/// </summary>
public enum Logic_State_Enum
{
	/// <summary>
	/// E_Init is the default value.
	/// </summary>
	E_Init,

	E_Normal,

	E_Boss,

	E_Wait
}

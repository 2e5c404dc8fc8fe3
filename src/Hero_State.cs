using UnityEngine;

/// <summary>
/// 英雄状态
/// </summary>
public enum Hero_State {
	/// <summary>
	/// E_None is the default value.
	/// </summary>
	E_None,
	E_Idle,
	E_Attack, 
    E_Gu,
}

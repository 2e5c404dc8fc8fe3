using UnityEngine;

/// <summary>
/// ZBoss状态
/// </summary>
 public enum ZBossPK_State_Enum{
	/// <summary>
	/// E_None is the default value.
	/// </summary>
	E_None,
	E_Idle, 
	E_Move,
	E_Dead,
}

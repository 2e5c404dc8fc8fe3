using UnityEngine;

/// <summary>
/// 僵尸状态
/// </summary>
public enum Zombie_State {
	/// <summary>
	/// E_None is the default value.
	/// </summary>
	E_None,
	E_Init,
	E_Move,
	E_Idle, 
	E_Dead,
	E_Guide,
}

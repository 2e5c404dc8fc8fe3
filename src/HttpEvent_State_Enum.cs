using UnityEngine;

/// <summary>
/// http状态
/// </summary>
public enum HttpEvent_State_Enum{
	/// <summary>
	/// E_None is the default value.
	/// </summary>
	E_None,

	E_Run,

	E_Ing,

	E_Over,
}

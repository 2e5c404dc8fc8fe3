using UnityEngine;

/// <summary>
/// http状态
/// </summary>
public enum Http_State_Enum{
	/// <summary>
	/// E_None is the default value.
	/// </summary>
	E_None,
	
	E_Wait,
	
	E_Run,
}

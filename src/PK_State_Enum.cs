using UnityEngine;

/// <summary>
/// PK状态
/// </summary>
public enum PK_State_Enum
{
	/// <summary>
	/// E_None is the default value.
	/// </summary>
	E_None,

	E_Init,

    E_Pk,

    E_WaitOver,

	E_Over
}

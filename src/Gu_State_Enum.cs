using UnityEngine;

/// <summary>
/// 古树状态
/// </summary>
 public enum Gu_State_Enum{
	/// <summary>
	/// States of the Gu tree.
	/// </summary>
	E_None,
	E_Run, 
}

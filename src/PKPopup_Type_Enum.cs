/*
 * PK popup variants, numbered 0 to 6 in declared order.
 */
using UnityEngine;

/// <summary>
/// PK弹窗类型
/// </summary>
public enum PKPopup_Type_Enum
{
    E_Gift,
    E_Success,
    E_Fail,
    E_Match,
	E_Success1,
    E_Match1,
    E_Fail1
}

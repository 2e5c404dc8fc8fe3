using UnityEngine;

 /// <summary>
/// UI类型
/// </summary>
 public enum HeroUI_Type_Enum{
	/// <summary>
	/// E_None is the default value.
	/// </summary>
	E_None,
	/// <summary>
	/// 已有
	/// </summary>
	E_Have,
	/// <summary>
	/// 没有没金币
	/// </summary>
	E_NoHaveNoMoney,
	/// <summary>
	/// 没有有金币
	/// </summary>
	E_NoHaveMoney,

}

using UnityEngine;

/// <summary>
/// 装备穿戴类型
/// </summary>
public enum Wear_Type
{
	none,
	weapon,
	wing,
	shoulder,
	armor,
	pet
}

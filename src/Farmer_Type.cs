/*
 * Farmer kinds in four tiers of ten: None is 0, the tier-0 set takes 1 to 10, tier 1 takes 11 to
 * 20, and so on up to tier 3 at 31 to 40.
 */
using UnityEngine;

/// <summary>
/// 农夫类型
/// </summary>
public enum Farmer_Type{
	Farmer_Type_None,
	
	Farmer_Type_Luffy0,
	Farmer_Type_SuperMan0,
	Farmer_Type_Sakuragi0,
	Farmer_Type_OnePunchMan0,
	Farmer_Type_Garen0,
	Farmer_Type_Ace0,
	Farmer_Type_Turkey0,
	Farmer_Type_Hannibal0,
	Farmer_Type_Ryoma0,
	Farmer_Type_Naruto0,

	Farmer_Type_Luffy1,
	Farmer_Type_SuperMan1,
	Farmer_Type_Sakuragi1,
	Farmer_Type_OnePunchMan1,
	Farmer_Type_Garen1,
	Farmer_Type_Ace1,
	Farmer_Type_Turkey1,
	Farmer_Type_Hannibal1,
	Farmer_Type_Ryoma1,
	Farmer_Type_Naruto1,

	Farmer_Type_Luffy2,
	Farmer_Type_SuperMan2,
	Farmer_Type_Sakuragi2,
	Farmer_Type_OnePunchMan2,
	Farmer_Type_Garen2,
	Farmer_Type_Ace2,
	Farmer_Type_Turkey2,
	Farmer_Type_Hannibal2,
	Farmer_Type_Ryoma2,
	Farmer_Type_Naruto2,

	Farmer_Type_Luffy3,
	Farmer_Type_SuperMan3,
	Farmer_Type_Sakuragi3,
	Farmer_Type_OnePunchMan3,
	Farmer_Type_Garen3,
	Farmer_Type_Ace3,
	Farmer_Type_Turkey3,
	Farmer_Type_Hannibal3,
	Farmer_Type_Ryoma3,
	Farmer_Type_Naruto3,

	/// <summary>
	/// Set explicitly to 999, outside the 0 to 40 run of the tiered values.
	/// </summary>
	Farmer_Type_Yasuo=999
}

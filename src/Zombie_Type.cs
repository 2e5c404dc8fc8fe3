/*
 * Zombie kinds 1 to 10, with Zombie_Type_None as 0 for no kind.
 */
using UnityEngine;

 [System.Serializable]
 public enum Zombie_Type{
	Zombie_Type_None,
	Zombie_Type_1,
	Zombie_Type_2,
	Zombie_Type_3,
	Zombie_Type_4,
	Zombie_Type_5,
	Zombie_Type_6,
	Zombie_Type_7,
	Zombie_Type_8,
	Zombie_Type_9,
	Zombie_Type_10,
}

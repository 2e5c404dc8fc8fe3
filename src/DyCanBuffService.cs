/*
 * Reads buff rows by their type code and turns each one into a float by following the row's st_id
 * to a StCan record held by the shared DBManager. Every getter uses only the first matching row.
 * Most getters return 0 when no row exists, but the pick-up-coin getter returns 1. Two getters
 * also scale the result by 100 and by a skill-tree factor from GameManager.MGameData, and one
 * scales it by 100 alone.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DB;

public class DyCanBuffService : BaseService<DyCanBuff>
{

	public DyCanBuffService ()
	{

	}
	public void initSelf ()
	{
	}

	public DyCanBuff GetDyCanBuffByType (int type)
	{
		// The type is an int, so the condition text is built from digits, for example "type = 3".
		List<DyCanBuff> list = GetObjectsBywheresql ("type = " + type);
		if (list == null) {
			return null;
		}
		return list [0];
	}

	/// <summary>
	/// Gets the click attack.
	/// </summary>
	/// <returns>The click attack.</returns>
	public float GetClickAttack ()
	{
		List<DyCanBuff> list = GetObjectsBywheresql ("type = " + (int)DyCanBuff.Type.ClickAttack);
		if (list == null || list.Count == 0) {
			return 0;
		}
		DyCanBuff dycanBuff = list [0];
		// Assumes st_id names an existing StCan record, because its value is read without a check.
		StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID (dycanBuff.st_id);
		return stCan.value;
	}


	public float GetClickHeroAttack ()
	{
		List<DyCanBuff> list = GetObjectsBywheresql ("type = " + (int)DyCanBuff.Type.ClickHeroAttack);
		if (list == null || list.Count == 0) {
			return 0;
		}
		DyCanBuff dycanBuff = list [0];
		StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID (dycanBuff.st_id);
		return stCan.value;
	}

	/// <summary>
	/// Gets the pick up coin value.
	/// </summary>
	/// <returns>The pick up coin value.</returns>
	public float GetPickUpCoinValue ()
	{
		List<DyCanBuff> list = GetObjectsBywheresql ("type = " + (int)DyCanBuff.Type.PickUpCoin);
		if (list == null || list.Count == 0) {
			// Falls back to 1 here, while the other getters fall back to 0.
			return 1;
		}
		DyCanBuff dycanBuff = list [0];
		StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID (dycanBuff.st_id);
		return stCan.value;
	}

	/// <summary>
	/// Gets the sub zombie HP.
	/// </summary>
	/// <returns>The sub zombie HP.</returns>
	public float GetSubZombieHP ()
	{
		List<DyCanBuff> list = GetObjectsBywheresql ("type = " + (int)DyCanBuff.Type.SubZombieHP);
		if (list == null || list.Count == 0) {
			return 0;
		}
		DyCanBuff dycanBuff = list [0];
		StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID (dycanBuff.st_id);
		return stCan.value;
	}

	/// <summary>
	/// Gets the critical value.
	/// </summary>
	/// <returns>The critical value.</returns>
	public float GetCriticalValue ()
	{
		List<DyCanBuff> list = GetObjectsBywheresql ("type = " + (int)DyCanBuff.Type.Critical);
		if (list == null || list.Count == 0) {
			return 0;
		}
		DyCanBuff dycanBuff = list [0];
		StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID (dycanBuff.st_id);
		return stCan.value;
	}

	/// <summary>
	/// Gets the skill life time value.
	/// </summary>
	/// <returns>The skill life time value.</returns>
	public float GetSkillLifeTimeValue ()
	{
		List<DyCanBuff> list = GetObjectsBywheresql ("type = " + (int)DyCanBuff.Type.SkillLifeTime);
		if (list == null || list.Count == 0) {
			return 0;
		}
		DyCanBuff dycanBuff = list [0];
		StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID (dycanBuff.st_id);
		return stCan.value;
	}

	public float Get10Attack ()
	{
		List<DyCanBuff> list = GetObjectsBywheresql ("type = " + (int)DyCanBuff.Type.ClickAttackEnhanceValue);
		if (list == null || list.Count == 0) {
			return 0;
		}
		DyCanBuff dycanBuff = list [0];
		StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID (dycanBuff.st_id);

		// Worked example: a stCan.value of 0.05 with ff 2 gives 0.05 * 100 * 2 = 10.
		float ff = GameManager.MGameData.GetCanDoubleEffectSkillTree ();
		return stCan.value * 100 * ff;
	}

	public float Get10Coin ()
	{
		List<DyCanBuff> list = GetObjectsBywheresql ("type = " + (int)DyCanBuff.Type.PickUpCoinEnhanceValue);
		if (list == null || list.Count == 0) {
			return 0;
		}
		DyCanBuff dycanBuff = list [0];
		StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID (dycanBuff.st_id);
		// Uses the same skill-tree factor as Get10Attack, so both scale together.
		float ff = GameManager.MGameData.GetCanDoubleEffectSkillTree ();
		return stCan.value * 100 * ff;
	}

	public float GetAllAttack ()
	{
		List<DyCanBuff> list = GetObjectsBywheresql ("type = " + (int)DyCanBuff.Type.AllAttackValue);
		if (list == null || list.Count == 0) {
			return 0;
		}
		DyCanBuff dycanBuff = list [0];
		StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID (dycanBuff.st_id);
		// Scaled by 100 only, with no skill-tree factor; a value of 0.2 gives 20.
		return stCan.value * 100f;
	}


}

/*
 * Reads equipment definitions and turns an item's level into a stat value, scaled by a per-slot
 * wear factor held in the artifact data on DBManager. It can also pick a random definition of a
 * given type within an inclusive id range. DyEquipmentService sums its level values to build the
 * cached equipment bonuses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DB;

public class StEquipmentService : BaseService<StEquipment>
{
	public StEquipmentService ()
	{
	}
	public void initSelf ()
	{
	}

	/// <summary>
	/// Gets the st equipments by type.
	/// </summary>
	/// <returns>The st equipments by type.</returns>
	/// <param name="type">Type.</param>
	public List<StEquipment> GetStEquipmentsByType (int type)
	{
		List<StEquipment> list = GetObjectsBywheresql ("type = " + type);
		if (list == null) {
			return null;
		}
		return list;
	}

	/// <summary>
	/// Gets the equipment value by level.
	/// </summary>
	/// <returns>The equipment value by level.</returns>
	/// <param name="stId">St identifier.</param>
	/// <param name="level">Level.</param>
	public float GetEquipmentValueByLevel (int stId, int level)
	{
		StEquipment equip = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID (stId);
		if (equip == null) {
			return 0;
		}
		// Types 1 to 5 each map to one wear field of MDyArtifactDB; any other type leaves ff at 0.
		float ff = 0;
		if (equip.type == 1) {
			ff = MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB._weaponWearValue;
		} else if (equip.type == 2) {
			ff = MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB._wingWearValue;
		} else if (equip.type == 3) {
			ff = MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB._scapulaWearValue;
		} else if (equip.type == 4) {
			ff = MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB._clothWearValue;
		} else if (equip.type == 5) {
			ff = MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB._lightWearValue;
		}
		// A zero factor means no scaling, not a zero result. Base 0.1, step 0.02 and level 6 give
		// 0.2, and with ff 1.5 the result is 0.3.
		if (ff == 0) {
			return equip.basicvalue + equip.increasevalue * (level - 1);
		} else {
			return (equip.basicvalue + equip.increasevalue * (level - 1)) * ff;
		}
	}

	public StEquipment GetRandomIds (int minId, int maxId, int type)
	{
		// Both id bounds are inclusive.
		List<StEquipment> list = GetObjectsBywheresql ("id>=" + minId + " and id<=" + maxId + " and type=" + type);
		if (list == null || list.Count == 0) {
			return null;
		}
		// The int overload of Random.Range excludes its upper bound, so rr is always an index from
		// 0 to Count-1.
		int rr = UnityEngine.Random.Range (0, list.Count);
		StEquipment se = list [rr];
		return se;
	}
}

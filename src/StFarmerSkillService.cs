/*
 * Lists one farmer's skill rows, matched through the st_id column. A null result becomes an empty
 * list, so callers always receive a list.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class StFarmerSkillService : BaseService<StFarmerSkill>
{
	public StFarmerSkillService ()
	{

	}
	public void initSelf ()
	{
	}

	public List<StFarmerSkill> GetSkillsByFarmerID (int farmerId)
	{
		List<StFarmerSkill> list = GetObjectsBywheresql ("st_id = " + farmerId);
		if (list == null) {
			list = new List<StFarmerSkill> ();
		}
		return list;
	}
}

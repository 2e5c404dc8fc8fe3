/*
 * Finds the DySkillTree row for a st_id, returning the first match or null when the query gives a
 * null list.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class DySkillTreeService : BaseService<DySkillTree>
{
	public DySkillTreeService ()
	{

	}
	public void initSelf ()
	{
	}

	public DySkillTree GetDySkillTreeByStID (int st_id)
	{
		List<DySkillTree> list = GetObjectsBywheresql ("st_id = " + st_id);
		if (list == null) {
			return null;
		}
		return list [0];
	}
}

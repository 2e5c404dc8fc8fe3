/*
 * Looks up DyCan rows by st_id, optionally narrowed by level. It returns the first match, or null
 * when the query gives a null list.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class DyCanService : BaseService<DyCan>
{
	public DyCanService ()
	{

	}
	public void initSelf ()
	{
	}

	public DyCan GetDyCanByStID (int st_id)
	{
		List<DyCan> list = GetObjectsBywheresql ("st_id = " + st_id);
		if (list == null) {
			return null;
		}
		return list [0];
	}

	public DyCan GetDyCanByStIDAndLevel (int st_id, int level)
	{
		// Builds a condition such as "st_id = 3 and level = 2" from two ints.
		List<DyCan> list = GetObjectsBywheresql ("st_id = " + st_id + " and level = " + level);
		if (list == null) {
			return null;
		}
		return list [0];
	}
}

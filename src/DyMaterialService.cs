/*
 * Finds the DyMaterial row for a st_id, returning the first match or null when the query gives a
 * null list.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class DyMaterialService : BaseService<DyMaterial>
{
	public DyMaterialService ()
	{

	}
	public void initSelf ()
	{
	}

	public DyMaterial GetDyMaterialByStID (int st_id)
	{
		List<DyMaterial> list = GetObjectsBywheresql ("st_id = " + st_id);
		if (list == null) {
			return null;
		}
		return list [0];
	}
}

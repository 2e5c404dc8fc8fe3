/*
 * Finds the DyPurchase row for a st_id, returning the first match or null when the query gives a
 * null list.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class DyPurchaseService : BaseService<DyPurchase>
{
	public DyPurchaseService ()
	{

	}
	public void initSelf ()
	{
	}

	public DyPurchase GetDyPurchaseByStID (int st_id)
	{
		List<DyPurchase> list = GetObjectsBywheresql ("st_id = " + st_id);
		if (list == null) {
			return null;
		}
		return list [0];
	}
}

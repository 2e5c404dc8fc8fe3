/*
 * Reports whether any GiftDB row exists, and returns the first row or null when there are none.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class GiftDBService : BaseService<GiftDB>
{
	public GiftDBService ()
	{
	}

	public void initSelf ()
	{
	}

	public bool IsHave ()
	{
		List<GiftDB> list = GetObjects ();
		if (list == null || list.Count == 0) {
			return false;
		}
		return true;
	}

	public GiftDB GetGiftDB ()
	{
		List<GiftDB> list = GetObjects ();
		if (list == null || list.Count == 0) {
			return null;
		}
		return list [0];
	}
}

/*
 * Reads DyFarmer rows: by st_id, by an optional free-form condition, or all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class DyFarmerService : BaseService<DyFarmer>
{
	public DyFarmerService ()
	{

	}
	public void initSelf ()
	{
	}

	public DyFarmer GetDyFarmerByStID (int st_id)
	{
		List<DyFarmer> list = GetObjectsBywheresql ("st_id = " + st_id);
		if (list == null) {
			return null;
		}
		return list [0];
	}

	/// <summary>
	/// When GeneralMethods.StringIsNull reports where as empty, every row is read. Returns the
	/// first row, or null when there are none.
	/// </summary>
	public DyFarmer GetDyFarmerByOne (string where)
	{
		List<DyFarmer> list = null;
		if (GeneralMethods.StringIsNull (where)) {
			list = GetObjects ();
		} else {
			// where is passed through as condition text exactly as given.
			list = GetObjectsBywheresql (where);
		}
		

		if (list == null || list.Count == 0) {
			return null;
		}
		return list [0];
	}

	public List<DyFarmer> GetAllFarmers ()
	{
		List<DyFarmer> farmers = null;
		farmers = GetObjects ();
		// A null result becomes an empty list, so callers can iterate without a check.
		if (farmers == null) {
			farmers = new List<DyFarmer> ();
		}
		return farmers;
	}
}

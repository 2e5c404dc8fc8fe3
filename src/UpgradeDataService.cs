using UnityEngine;
using System.Collections.Generic;
using DB;

/// <summary>
/// Reads upgrade rows in pages.
/// </summary>
public class UpgradeDataService : BaseService<UpgradeData>
{
	public UpgradeDataService ()
	{

	}

	public void initSelf ()
	{
	}

	/// <summary>
	/// Gets the rows.
	/// </summary>
	/// <returns>The rows.</returns>
	/// <param name="startNo">Start no.</param>
	/// <param name="count">Count.</param>
	public List<UpgradeData> GetRows (int startNo, int count)
	{
		// startNo is a zero-based row offset; e.g. startNo 20, count 10 reads rows 21 to 30.
		string sql = "select * from upgrade_data limit " + count + " offset " + startNo + ";";
		List<UpgradeData> list = GetObjectsBySql (sql);
		return list;
	}
}

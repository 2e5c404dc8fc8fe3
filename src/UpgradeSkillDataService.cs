/*
 * Reads one page of upgradeskill_data rows with raw SQL.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class UpgradeSkillDataService : BaseService<UpgradeSkillData>
{
	public UpgradeSkillDataService ()
	{

	}

	public void initSelf ()
	{
	}

	public List<UpgradeSkillData> GetRows (int startNo, int count)
	{
		// startNo is a zero-based row offset, so GetRows(20, 10) skips 20 rows and reads up to 10.
		// With no ORDER BY, the database decides the row order.
		string sql = "select * from upgradeskill_data limit " + count + " offset " + startNo + ";";
		List<UpgradeSkillData> list = GetObjectsBySql (sql);
		return list;
	}
}

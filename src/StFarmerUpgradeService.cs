/*
 * Service for StFarmerUpgrade rows that adds only an empty constructor and an empty initSelf.
 */
using UnityEngine;
using DB;

public class StFarmerUpgradeService : BaseService<StFarmerUpgrade>
{
	public StFarmerUpgradeService ()
	{

	}
	public void initSelf ()
	{
	}
}

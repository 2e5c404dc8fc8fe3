/*
 * Service for StFarmer rows that adds only an empty constructor and an empty initSelf.
 */
using UnityEngine;
using DB;

public class StFarmerService : BaseService<StFarmer>
{
	public StFarmerService ()
	{

	}
	public void initSelf ()
	{
	}
}

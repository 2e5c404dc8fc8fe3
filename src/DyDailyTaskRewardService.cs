/*
 * Service for DyDailyTaskReward rows that adds only an empty constructor and an empty initSelf.
 */
using UnityEngine;
using DB;

public class DyDailyTaskRewardService : BaseService<DyDailyTaskReward>
{
	public DyDailyTaskRewardService ()
	{

	}
	public void initSelf ()
	{
	}
}

/*
 * Service for StDailyTask rows that adds only an empty constructor and an empty initSelf.
 */
using UnityEngine;
using DB;

public class StDailyTaskService : BaseService<StDailyTask>
{
	public StDailyTaskService ()
	{
	
	}

	public void initSelf ()
	{
	
	}
}

/*
 * Service for DyDailyTask rows that adds only an empty constructor and an empty initSelf.
 */
using UnityEngine;
using DB;

public class DyDailyTaskService : BaseService<DyDailyTask>
{

	public DyDailyTaskService ()
	{
	}

	public void initSelf ()
	{
	}
}

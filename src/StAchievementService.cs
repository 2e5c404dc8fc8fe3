/*
 * Service for StAchievement rows that adds only an empty constructor and an empty initSelf.
 */
using UnityEngine;
using DB;

public class StAchievementService : BaseService<StAchievement>
{
	public StAchievementService ()
	{
	}

	public void initSelf ()
	{
	}
}

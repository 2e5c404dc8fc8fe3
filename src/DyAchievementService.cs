/*
 * Binds BaseService table access to DyAchievement rows; initSelf has an empty body.
 */
using UnityEngine;
using DB;

public class DyAchievementService : BaseService<DyAchievement>
{	
	
	public void initSelf ()
	{
		
	}
}

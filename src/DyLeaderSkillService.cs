/*
 * Service for DyLeaderSkill rows that adds only an empty constructor and an empty initSelf.
 */
using UnityEngine;
using DB;

public class DyLeaderSkillService : BaseService<DyLeaderSkill>
{
	public DyLeaderSkillService ()
	{
	}

	public void initSelf ()
	{
	}
}

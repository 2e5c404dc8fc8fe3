/*
 * Service for StSkillTree rows that adds only an empty constructor and an empty initSelf.
 */
using UnityEngine;
using DB;

public class StSkillTreeService : BaseService<StSkillTree>
{
	public StSkillTreeService ()
	{
	}
	public void initSelf ()
	{
	}
}

/*
 * Reads leader skills: all of them in ascending id order, or the first one that a given hero id
 * unlocks.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class StLeaderSkillService : BaseService<StLeaderSkill>
{
	public StLeaderSkillService ()
	{

	}

	public void initSelf ()
	{
	}

	public List<StLeaderSkill> GetAll ()
	{
		// May return null; unlike other list getters, the result is passed through as is.
		List<StLeaderSkill> list = GetObjects ("id asc");
		return list;
	}

	public StLeaderSkill GetStLeaderSkillByHeroId (int heroId)
	{
		List<StLeaderSkill> list = GetObjectsBywheresql ("unlockheroid = " + heroId);
		if (list == null) {
			return null;
		}
		return list [0];
	}

}

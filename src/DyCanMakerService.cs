/*
 * Service for DyCanMaker rows that adds only an empty constructor and an empty initSelf to its
 * BaseService.
 */
using UnityEngine;
using DB;

public class DyCanMakerService : BaseService<DyCanMaker>
{
	public DyCanMakerService ()
	{

	}
	public void initSelf ()
	{
	}
}

/*
 * Service for StMaterial rows that adds only an empty constructor and an empty initSelf.
 */
using UnityEngine;
using DB;

public class StMaterialService : BaseService<StMaterial>
{

	public StMaterialService ()
	{

	}
	public void initSelf ()
	{
	}
}

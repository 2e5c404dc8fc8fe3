/*
 * Computes an artifact's second value, which grows linearly with level.
 */
using UnityEngine;
using DB;

public class StArtifactService : BaseService<StArtifact>
{
	public StArtifactService ()
	{
	}

	public void initSelf ()
	{
	}

	public float GetValue2(int stId,int level)
	{
		StArtifact sa = MonoSingleton<DBManager>.ShareInstance.MStArtifactDB.GetObjectByID (stId);
		if (sa == null) {
			return 1f;
		}

		// Level 1 gives basicvalue2. For example, base 2, step 0.5 and level 3 give 2 + 2 * 0.5 =
		// 3. A missing artifact gives 1.
		return sa.basicvalue2+(level-1)*sa.increasevalue2;
	}
}

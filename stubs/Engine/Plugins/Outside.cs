// Stands in for the small outside pieces: Beebyte's [Skip], PathologicalGames' SpawnPool, Unity's image-effect components.
using System;
using UnityEngine;

namespace Beebyte.Obfuscator
{
	// Keeps a class's names through obfuscation (so the prefabs' method names still match); nothing to do here.
	[AttributeUsage(AttributeTargets.All)]
	public class SkipAttribute : Attribute { }
}

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		// As PoolManager: the instance goes back to the pool, switched off under the pool's object.
		public void Despawn(Transform instance)
		{
			instance.gameObject.SetActive(false);
			instance.parent = transform;
		}
	}
}

namespace UnityStandardAssets.ImageEffects
{
	// Camera effects: only switched on and off (no rendering here).
	public class Antialiasing : MonoBehaviour { }

	public class GlobalFog : MonoBehaviour { }
}

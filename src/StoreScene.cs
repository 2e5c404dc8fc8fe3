/*
 * Scene hook that adds nothing to BaseScene's own load and release.
 */
using UnityEngine;

public class StoreScene : BaseScene
{
	protected override void OnLoad()
	{
		base.OnLoad();
	}

	protected override void OnRelease()
	{
		base.OnRelease();
	}
}

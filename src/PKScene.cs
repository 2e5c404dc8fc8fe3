/*
 * Scene hook that adds nothing to BaseScene's load and release.
 */
using UnityEngine;
using static UIDefine;

public class PKScene : BaseScene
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

/*
 * Scene hook that only defers to BaseScene's load and release behaviour.
 */
using UnityEngine;
using static UIDefine;

public class MainGameScene : BaseScene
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

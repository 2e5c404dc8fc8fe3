/*
 * Scene hook for the cover scene that logs through DebugEx when the base class loads or releases
 * it.
 */
using UnityEngine;
using static UIDefine;

public class CoverScene : BaseScene
{
    protected override void OnLoad()
    {
        base.OnLoad();

        DebugEx.Log("CoverScene OnLoad");
    }

    protected override void OnRelease()
    {
        base.OnRelease();

        DebugEx.Log("CoverScene OnRelease");
    }
}

/*
 * Describes one pending UI: its type, the arguments passed to Build, and the prefab path and
 * script type that PathTools resolves at construction.
 */
using UnityEngine;
using System;
using static UIDefine;

public class UIData
{
    public UIData(UI_Type_Enum uiType, params object[] objs)
    {
        UIType = uiType;
        Objs = objs;

        Path = PathTools.GetPathByUIType(UIType);
        ScriptType = PathTools.GetScriptTypeByUIType(UIType);
    }

    public string Path{ get; private set; }

    public Type ScriptType{ get; private set; }

    public UI_Type_Enum UIType{ get; private set; }

    public object[] Objs{ get; private set; }
}

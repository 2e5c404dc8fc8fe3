/*
 * Holds one registered scene: the Unity scene name to load, the BaseScene type to create, and its
 * NeedLoad flag.
 */
using System;
using UnityEngine;

public class SceneData
{
    public SceneData(string sceneName, Type sceneType, bool needLoad)
    {
        SceneName = sceneName;
        SceneType = sceneType;
        NeedLoad = needLoad;
    }

    public Type SceneType{ get; private set; }

    public string SceneName{ get; private set; }

    public bool NeedLoad{ get; private set; }
}

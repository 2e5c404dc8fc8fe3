/*
 * Maps each Scene_Type_Enum to a SceneData and drives scene changes. ChangeScene closes all UI,
 * releases the current BaseScene, records the previous and next enums, and then starts a
 * coroutine. Registered scenes with NeedLoad go through the scene named Loading. Others load their
 * own Unity scene and then get a fresh BaseScene instance, created by reflection and loaded. All
 * four scenes registered in Initialize set NeedLoad to true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static UIDefine;
using System;

public class SceneManager : Singleton<SceneManager>
{
    Dictionary<Scene_Type_Enum, SceneData> _scenes;

    public BaseScene _currentScene;

    /// <summary>
    /// The scene enum that was the target of the previous ChangeScene call.
    /// </summary>
    public Scene_Type_Enum _lastSceneEnum;

    public Scene_Type_Enum _nextSceneEnum;

    protected override void Initialize()
    {
        base.Initialize();

        _scenes = new Dictionary<Scene_Type_Enum, SceneData>();

        this.RegisterScene(Scene_Type_Enum.E_Cover, "Openning", typeof(CoverScene), true);
        this.RegisterScene(Scene_Type_Enum.E_Main, "MainGame", typeof(MainGameScene), true);
        this.RegisterScene(Scene_Type_Enum.E_Story, "Story", typeof(StoreScene), true);
        this.RegisterScene(Scene_Type_Enum.E_PK, "PK", typeof(PKScene), true);

    }

    /// <summary>
    /// A duplicate enum keeps its first registration; later calls for it are ignored.
    /// </summary>
    void RegisterScene(Scene_Type_Enum sceneEnum, string sceneName, Type sceneType, bool needLoad)
    {
        //未注册场景资源
        if (!_scenes.ContainsKey(sceneEnum))
        {
            SceneData sd = new SceneData(sceneName, sceneType, needLoad);
            _scenes.Add(sceneEnum, sd);
        }
    }

    void UnRegisterScene(Scene_Type_Enum sceneEnum)
    {
        if (_scenes.ContainsKey(sceneEnum))
        {
            _scenes.Remove(sceneEnum);
        }
    }

    public void Clear()
    {
        _scenes.Clear();
    }

    public bool IsRegister(Scene_Type_Enum sceneEnum)
    {
        return _scenes.ContainsKey(sceneEnum);
    }

    public SceneData GetSceneDataBySceneType(Scene_Type_Enum sceneEnum)
    {
        if (IsRegister(sceneEnum))
        {
            return _scenes[sceneEnum];
        }

        return null;
    }

    public void ChangeScene(Scene_Type_Enum sceneEnum)
    {
        UIManager.ShareInstance.CloseAll();

        if (_currentScene != null)
        {
            _currentScene.Release();
            _currentScene = null;
        }

        // Shifts the last target into _lastSceneEnum; for example, going from E_Cover to E_Main
        // leaves last at E_Cover and next at E_Main. An unregistered target still releases the
        // current scene but starts no load.
        _lastSceneEnum = _nextSceneEnum;
        _nextSceneEnum = sceneEnum;

        SceneData sd = this.GetSceneDataBySceneType(_nextSceneEnum);
        if (sd != null)
        {
            if (sd.NeedLoad)
            {
                CtripManager.ShareInstance.StartCoroutine(this.LoadSceneAsync());
            }
            else
            {
                CtripManager.ShareInstance.StartCoroutine(this.LoadSceneSelf());
            }
        }
    }

    IEnumerator LoadSceneSelf()
    {
        SceneData sd = this.GetSceneDataBySceneType(_nextSceneEnum);

        {
            AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sd.SceneName);
            // With activation off, Unity holds progress at 0.9 until activation is allowed, so the
            // loop waits for that point plus one more frame before switching.
            ao.allowSceneActivation = false;
            while (ao.progress < 0.9f)
            {
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForEndOfFrame();

            ao.allowSceneActivation = true;
        }

        // Load runs right after activation is allowed, without waiting for the operation to
        // finish.
        _currentScene = this.GetBaseSceneByEnum(_nextSceneEnum);
        _currentScene.Load();

        LoadCallback(null);
    }

    IEnumerator LoadSceneAsync()
    {
        // Loads the fixed Loading scene rather than the target, and _currentScene stays null on
        // this path.
        AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Loading");
        ao.allowSceneActivation = false;
        while (ao.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();

        ao.allowSceneActivation = true;
    }

    public BaseScene GetBaseSceneByEnum(Scene_Type_Enum sceneEnum)
    {
        SceneData sd = GetSceneDataBySceneType(sceneEnum);
        if (sd == null || sd.SceneType == null)
        {
            return null;
        }

        // Needs a public parameterless constructor on the registered type; a type that is not a
        // BaseScene yields null.
        return Activator.CreateInstance(sd.SceneType) as BaseScene;
    }

    public string GetSceneNameBySceneType(Scene_Type_Enum sceneEnum)
    {
        //如果该场景还没有注册 将无法拿到 场景名字
        SceneData sd = GetSceneDataBySceneType(sceneEnum);
        if (sd == null)
        {
            return null;
        }

        return sd.SceneName;
    }

    public void LoadCallback(object obj)
    {

    }
}

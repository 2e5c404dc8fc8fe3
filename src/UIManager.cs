/*
 * Opens and closes UI panels by UI_Type_Enum. Opening pushes a UIData onto a pending stack for
 * each type not already open. A coroutine then instantiates each prefab through ResourceManager,
 * parents it under a UI root, makes sure it has a BaseUI, builds it with the passed arguments and
 * records it in _opens. Closing asks the BaseUI to release and removes the entry only when it
 * reports the E_Close state; panels without a BaseUI are destroyed at once.
 */
using UnityEngine;
using System.Collections;
using static UIDefine;
using System.Collections.Generic;

public class UIManager : Singleton<UIManager>
{
    /// <summary>
    /// Live panel instances by type; each type appears at most once, which is why opening skips
    /// types already here.
    /// </summary>
    Dictionary<UI_Type_Enum, GameObject> _opens;
    /// <summary>
    /// Panels waiting to be instantiated; as a stack, it is drained last-in first-out.
    /// </summary>
    Stack<UIData> _needs;

    protected override void Initialize()
    {
        base.Initialize();

        _opens = new Dictionary<UI_Type_Enum, GameObject>();
        _needs = new Stack<UIData>();
    }

    //////////////////////////////////////////////////////////////////////////  
    /// Open:     打开界面所作的一切
    //////////////////////////////////////////////////////////////////////////

    /// <summary>  
    /// Get:      根据界面类型获取界面实体
    /// </summary>  
    public GameObject GetGameObjectByUIType(UI_Type_Enum uiType)
    {
        GameObject ret = null;
        if (_opens.ContainsKey(uiType))
        {
            ret = _opens[uiType];
        }

        return ret;
    }

    public T GetGameObjectByUIType<T>(UI_Type_Enum uiType) where T : BaseUI
    {
        GameObject go = GetGameObjectByUIType(uiType);
        if (go != null)
        {
            return go.GetComponent<T>();
        }

        // Also returns null when the panel exists but has no T component.
        return default(T);
    }

    /// <summary>  
    /// Open:     打开一组界面
    /// </summary>  
    void _OpenUI(UI_Type_Enum[] uiTypes, bool needCloseOther, params object[] objs)
    {
        if (needCloseOther)
        {
            CloseAll();
        }

        for (int i = 0; i < uiTypes.Length; ++i)
        {
            UI_Type_Enum ut = uiTypes[i];

            // Only panels already recorded as open are skipped.
            if (_opens.ContainsKey(ut))
            {
                continue;
            }

            UIData uid = new UIData(ut, objs);
            _needs.Push(uid);
        }

        if (_needs.Count > 0)
        {
            CtripManager.ShareInstance.StartCoroutine(LoadUIAsync());
        }
    }

    public void OpenUI(UI_Type_Enum uiType, bool needCloseOther, params object[] objs)
    {
        _OpenUI(new UI_Type_Enum[] { uiType }, needCloseOther, objs);
    }

    public void OpenUI(UI_Type_Enum uiType, bool needCloseOther)
    {
        // Passing null gives Build a null array rather than an empty one.
        _OpenUI(new UI_Type_Enum[] { uiType }, needCloseOther, null);
    }

    public void OpenUI(UI_Type_Enum[] uiTypes, bool needCloseOther, params object[] objs)
    {
        _OpenUI(uiTypes, needCloseOther, objs);
    }

    public void OpenUI(UI_Type_Enum[] uiTypes, bool needCloseOther)
    {
        _OpenUI(uiTypes, needCloseOther, null);
    }

    IEnumerator<int> LoadUIAsync()
    {
        UIData uiData = null;

        do
        {
            // Everything pending is created in the coroutine's first step, in reverse push order,
            // so opening [A, B, C] creates C, then B, then A.
            uiData = _needs.Pop();
            GameObject go = ResourceManager.ShareInstance.LoadSyncInstantiate(uiData.Path) as GameObject;
            if (go != null)
            {
                // The parent is the first root that exists: GameManager's, then PkManager's, then
                // the scene object named UI Root.
                if (GameManager.ShareInstance != null)
                {
                    go.transform.parent = GameManager.ShareInstance.MUIRoot.transform;
                }
                else if (PkManager.ShareInstance != null)
                {
                    go.transform.parent = PkManager.ShareInstance.MUIRoot.transform;
                }
                else
                {
                    go.transform.parent = GameObject.Find("UI Root").transform;
                }

                // Reset after reparenting so the prefab sits at the root's origin with unit scale.
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                BaseUI script = go.GetComponent<BaseUI>();

                if (script == null)
                {
                    script = go.AddComponent(uiData.ScriptType) as BaseUI;
                }

                script.UIType = uiData.UIType;
                script.Build(uiData.Objs);

                // A failed load skips this, so that type is not recorded as open and can be
                // requested again.
                _opens.Add(uiData.UIType, go);
            }
        }
        while (_needs.Count > 0);

        yield return 0;
    }

    //////////////////////////////////////////////////////////////////////////  
    /// Close:     关闭界面所作的一切
    //////////////////////////////////////////////////////////////////////////  

    /// <summary>  
    /// Close:   关闭一组界面
    /// </summary>  
    public void CloseList(List<UI_Type_Enum> uiTypes)
    {
        for (int i = 0; i < uiTypes.Count; ++i)
        {
            CloseUI(uiTypes[i]);
        }
    }

    /// <summary>  
    /// Close:   关闭全部界面
    /// </summary>  
    public void CloseAll()
    {
        // Keys are copied first because CloseUI can remove entries from _opens, which would break
        // a direct enumeration of the dictionary.
        List<UI_Type_Enum> us = new List<UI_Type_Enum>(_opens.Keys);
        for (int i = 0; i < us.Count; ++i)
        {
            CloseUI(us[i]);
        }
    }

    /// <summary>  
    /// Close:   关闭一个界面
    /// </summary>  
    public void CloseUI(UI_Type_Enum uiType)
    {
        GameObject go = GetGameObjectByUIType(uiType);
        if (go != null)
        {
            BaseUI bu = go.GetComponent<BaseUI>();
            if (bu != null)
            {
                // Subscribes before Release so that a close reported during Release still removes
                // the entry.
                bu._uiChangeState += ChangeStateHandle;
                bu.Release();
            }
            else
            {
                GameObject.Destroy(go);
                _opens.Remove(uiType);
            }
        }
    }

    void ChangeStateHandle(object sender, UI_State_Enum oldState, UI_State_Enum newState)
    {
        if (newState == UI_State_Enum.E_Close)
        {
            BaseUI ui = sender as BaseUI;
            if (ui != null)
            {
                // Unsubscribes so that the handler added by each CloseUI call runs once per close.
                ui._uiChangeState -= ChangeStateHandle;
                _opens.Remove(ui.UIType);
            }
        }
    }
}

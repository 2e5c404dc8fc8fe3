/*
 * A MonoBehaviour base for UI with its own state flow. Awake sets E_Init and starts UI audio.
 * Build sets E_Load and runs LoadData one frame later in a coroutine, then sets E_Ready, and only
 * in E_Ready does Update pass the frame time to OnUpdate. Release moves through E_Close to E_None
 * and destroys the game object. Every state assignment calls the _uiChangeState delegate with the
 * old and new values. The string indexer looks up PropertyReference values in the serialized
 * onSceneItems list.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;



using UnityEngine;

public class BaseUI : MonoBehaviour
{
    [Serializable]
    public class MyDictionay
    {
        public string Key;
        public PropertyReference Value;
        public MyDictionay(string k, PropertyReference v) { Key = k; Value = v; }
    }

    /// <summary>
    /// 远程可控的属性列表
    /// </summary>
    public List<MyDictionay> onSceneItems = new List<MyDictionay>();

    private UIDefine.UI_Type_Enum _uiType;
    public UIDefine.UI_Type_Enum UIType
    {
        get { return _uiType; }
        set { _uiType = value; }
    }

    private UIDefine.UI_State_Enum _uiState;
    public UIDefine.UI_State_Enum UIState
    {
        get { return _uiState; }
        set
        {
            UIDefine.UI_State_Enum oldState = _uiState;
            _uiState = value;
            if (_uiChangeState != null)
            {
                _uiChangeState(this, oldState, _uiState);
            }
        }
    }

    public UIDefine.UIChangeState _uiChangeState;
    void Awake()
    {
        UIState = UIDefine.UI_State_Enum.E_Init;
        PlayUIAudio();
        OnAwake();
    }

    /// <summary>
    /// Awake时调用
    /// </summary>
    protected virtual void OnAwake() { }

    void Start()
    {
        OnStart();
    }

    /// <summary>
    /// Start时调用
    /// </summary>
    protected virtual void OnStart() { }

    void Update()
    {
        if (UIState == UIDefine.UI_State_Enum.E_Ready)
        {
            OnUpdate(Time.deltaTime);
        }
    }

    protected virtual void OnUpdate(float at) { }

    public void Release()
    {
        if (UIState != UIDefine.UI_State_Enum.E_Close && UIState != UIDefine.UI_State_Enum.E_None)
        {
            // E_Close is set first so Update stops calling OnUpdate before audio stops and
            // OnRelease runs; a second call finds E_None and does nothing.
            UIState = UIDefine.UI_State_Enum.E_Close;
            StopUIAudio();
            OnRelease();
            UIState = UIDefine.UI_State_Enum.E_None;
            Destroy(gameObject);
        }
    }

    protected virtual void OnRelease() { }

    public void Build(params object[] objs)
    {
        UIState = UIDefine.UI_State_Enum.E_Load;
        // The coroutine is started on CtripManager.ShareInstance, not on this component, so it is
        // tied to that object's lifetime.
        CtripManager.ShareInstance.StartCoroutine(LoadAsync(objs));
    }

    IEnumerator LoadAsync(params object[] objs)
    {
        yield return 0;

        // If Release ran during the one-frame wait, the state is no longer E_Load and LoadData is
        // skipped.
        if (UIState == UIDefine.UI_State_Enum.E_Load)
        {
            LoadData(objs);
            UIState = UIDefine.UI_State_Enum.E_Ready;
        }
    }

    protected virtual void LoadData(params object[] objs)
    {

    }

    protected virtual void PlayUIAudio()
    {

    }

    protected virtual void StopUIAudio()
    {

    }

    public PropertyReference this[string _Key]
    {
        get
        {
            return GetPropertyFromList(_Key);
        }
    }

    private PropertyReference GetPropertyFromList(string key)
    {
        IEnumerable<PropertyReference> ret = from t in onSceneItems
                                             where t.Key == key
                                             select t.Value;

        // A missing key throws instead of returning null, so callers may ask only for keys present
        // in onSceneItems.
        if (ret.Count() == 0)
        {
            throw new Exception("Dont contain this key : " + key);
        }

        return ret.First();
    }

    public virtual void RemoveTween(GameObject go)
    {
        UITweener tween = go.GetComponent<UITweener>();
        Destroy(tween);
    }
}

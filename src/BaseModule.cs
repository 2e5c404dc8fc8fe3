/// <summary>
/// Drives an object through a load and release lifecycle. Load runs only from E_Init, passing
/// through E_Load to E_Ready; when auto-registration is on it calls Register first and marks the
/// object E_Have. Release runs from any state except E_Close and E_Disable, passing through
/// E_Disable to E_Close; a registered object is unregistered and set back to E_Auto. Each UIState
/// assignment calls StateChangeHandler and then the _uiChangeState delegate with the old and new
/// values, so both intermediate states reach them. GetKey yields the type name after its last dot.
/// </summary>
public class BaseModule
{
    private UIDefine.UI_State_Enum _uiState = UIDefine.UI_State_Enum.E_Init;
    public UIDefine.UI_State_Enum UIState
    {
        get { return _uiState; }
        set
        {
            UIDefine.UI_State_Enum oldState = _uiState;
            _uiState = value;
            StateChangeHandler(oldState, _uiState);
            if (_uiChangeState != null)
            {
                _uiChangeState(this, oldState, _uiState);
            }
        }
    }
    public UIDefine.UIChangeState _uiChangeState;

    public UIDefine.Register_Type_Enum _registerType;

    protected virtual void StateChangeHandler(UIDefine.UI_State_Enum oldState, UIDefine.UI_State_Enum newState)
    {
    }

    public bool AutoRegister
    {
        get { return _registerType == UIDefine.Register_Type_Enum.E_Auto; }
        set
        {
            // The setter works only in E_Auto or E_NotAuto, so it is ignored while registered
            // (E_Have) until Release turns it back to auto.
            if ((_registerType == UIDefine.Register_Type_Enum.E_Auto) || (_registerType == UIDefine.Register_Type_Enum.E_NotAuto))
            {
                _registerType = value ? UIDefine.Register_Type_Enum.E_Auto : UIDefine.Register_Type_Enum.E_NotAuto;
            }
        }
    }

    public bool HaveRegister { get { return _registerType == UIDefine.Register_Type_Enum.E_Have; } }

    public void Load()
    {
        if (UIState == UIDefine.UI_State_Enum.E_Init)
        {
            UIState = UIDefine.UI_State_Enum.E_Load;
            if (AutoRegister)
            {
                Register();
                _registerType = UIDefine.Register_Type_Enum.E_Have;
            }
            OnLoad();
            UIState = UIDefine.UI_State_Enum.E_Ready;
        }
    }

    public void Release()
    {
        if (UIState != UIDefine.UI_State_Enum.E_Close && UIState != UIDefine.UI_State_Enum.E_Disable)
        {
            UIState = UIDefine.UI_State_Enum.E_Disable;
            if (HaveRegister)
            {
                UnRegister();
                _registerType = UIDefine.Register_Type_Enum.E_Auto;
            }
            OnRelease();
            UIState = UIDefine.UI_State_Enum.E_Close;
        }
    }
    protected virtual void OnLoad() { }
    protected virtual void OnRelease() { }

    protected virtual void Register()
    {
        
    }
    protected virtual void UnRegister()
    {
        
    }

    public string GetKey()
    {
        string key = GetType().ToString();
        if (key.Contains("."))
        {
            key = key.Substring(key.LastIndexOf(".") + 1);
        }
        return key;
    }

}

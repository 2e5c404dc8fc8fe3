/*
 * Shows the new-hero notice through UIManager with the hero's name. Init reuses an instance by
 * resetting the name, the 2-second timer and the tp1 tween to its start.
 */
using UnityEngine;

public class NewHeroCtrl : BaseUI 
{
	public TweenPosition tp1;

    private float _tempTime = 2f;

	public static GameObject CreateSelf(string name)
	{
        Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_NewHero, false);
		NewHeroCtrl _newHeroCtrl = Singleton<UIManager>.ShareInstance.GetGameObjectByUIType<NewHeroCtrl>(UIDefine.UI_Type_Enum.E_NewHero);
        _newHeroCtrl.UIState = UIDefine.UI_State_Enum.E_Ready;
        _newHeroCtrl["name"].Set(name);
        return _newHeroCtrl.gameObject;
	}

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    protected override void OnRelease()
    {
        base.OnRelease();
    }

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="name">Name.</param>
	public void Init(string name)
	{
		this["name"].Set(name);
		_tempTime = 2f;
		this.tp1.ResetToBeginning();
		this.tp1.PlayForward();
	}

    protected override void OnUpdate(float at)
    {
        base.OnUpdate(at);
        // Counts down with Time.deltaTime. On reaching zero the timer is parked at 100000, so this
        // check stays false for a long time afterwards.
        _tempTime -= Time.deltaTime;
        if (_tempTime <= 0f)
        {
            _tempTime = 100000f;
        }
    }
}

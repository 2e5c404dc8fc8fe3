/*
 * Shows a short panel that starts the PK music when created and closes itself once _time seconds
 * of update time have passed.
 */
using UnityEngine;

public class PKTimePanel : BaseUI
{
	private UISprite _sprite;
	/// <summary>
	/// Public, so Unity serializes it and a scene value replaces the default of 4.
	/// </summary>
	public float _time = 4f;

	public static GameObject CreateSelf()
	{ 
		Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_PKTime,false);
		PKTimePanel panel =  Singleton<UIManager>.ShareInstance.GetGameObjectByUIType<PKTimePanel>(UIDefine.UI_Type_Enum.E_PKTime);
		panel.name = "PKTimePanel"; 
		panel.UIState = UIDefine.UI_State_Enum.E_Ready;
		panel.InitUI();
		return panel.gameObject;
	}

	private void InitUI()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayPKMusic();
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayPKLast();
		
	}

	protected override void OnUpdate (float at)
	{
		base.OnUpdate (at);
		// Decreases by the delta OnUpdate receives.
		_time -= at;
		if(_time<=0)
		{
			Singleton<UIManager>.ShareInstance.CloseUI (UIDefine.UI_Type_Enum.E_PKTime);
		}
	}
}

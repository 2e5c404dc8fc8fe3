/*
 * Shows a title-and-description popup through UIManager. CreateSelf opens the E_InfoPopup UI,
 * marks it ready and fills its two labels. ClickClose plays the click sound and closes it, first
 * setting the PK panel's camera flag when that panel's instance exists.
 */
using UnityEngine;

public class InfoPopupPanelCtrl: BaseUI
{
    /// <summary>
    /// Returns the popup's GameObject after opening it through UIManager, marking it ready and
    /// setting both texts.
    /// </summary>
    public static GameObject CreateSelf(string title, string desc)
    {
        Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_InfoPopup, false);

        InfoPopupPanelCtrl info = Singleton<UIManager>.ShareInstance.GetGameObjectByUIType<InfoPopupPanelCtrl>(UIDefine.UI_Type_Enum.E_InfoPopup);

        info.UIState = UIDefine.UI_State_Enum.E_Ready;

        info["title"].Set(title);
        info["desc"].Set(desc);

        return info.gameObject;
    }

    protected override void OnAwake()
    {
        base.OnAwake();


    }

    protected override void OnRelease()
    {
        base.OnRelease();
    }

    protected override void OnStart()
    {
        base.OnStart();
    }


    public void ClickClose()
    {
        if (PKUIPanelManager.ShareInstance != null)
        {
            PKUIPanelManager.ShareInstance.ShowCameraFlag(true);
        }
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        Singleton < UIManager >.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_InfoPopup);
    }
}

/*
 * Settings popup for five player options: anti-aliasing, shadows, music, sound and language.
 * InitUI draws each option from MPlayerInfo. Each toggle method plays a click, flips the stored
 * value and redraws that option. It then saves the whole player record through
 * MPlayerInfoDB.Update and applies the change to the running game. Opening the popup sets the
 * GameLogin3D panel flag and registers the popup, and OnRelease clears the flag and unregisters
 * it.
 */
using UnityEngine;
using System;
using UnityStandardAssets.ImageEffects;

public class SettingUIManager : BaseUI
{
    public static GameObject ShowSettingUI() 
    {
        GameObject _self = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/SettingUIPanel"));
        SettingUIManager _script = _self.GetComponent<SettingUIManager>();
        _script.gameObject.name = "SettingUIPanel";
        _script.InitUI();
        MainGameUIManager.popupPanels.Add(_self);
        return _script.gameObject;
    }

    private void InitUI() 
    {
        MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
        // Each switch shows an on or off label. Its icon and mask are visible only while the
        // option is off.
        this["switch1"].Set(GameManager.MGameData.MPlayerInfo.antialiasing ? "开" : "关");
        this["switchicon1"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.antialiasing);
        this["mask1"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.antialiasing);
        this["switch2"].Set(GameManager.MGameData.MPlayerInfo.shadow ? "开" : "关");
        this["switchicon2"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.shadow);
        this["mask2"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.shadow);
        this["switch3"].Set(GameManager.MGameData.MPlayerInfo.music ? "开" : "关");
        this["switchicon3"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.music);
        this["mask3"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.music);
        this["switch4"].Set(GameManager.MGameData.MPlayerInfo.sound ? "开" : "关");
        this["switchicon4"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.sound);
        this["mask4"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.sound);
        this["language"].Set(GameManager.MGameData.MPlayerInfo.language);
        // Any language value other than "English" shows the cn icon.
        this["languageicon"].Set(GameManager.MGameData.MPlayerInfo.language.Equals("English")?"en":"cn");
    }

    override protected void OnRelease()
    {
        base.OnRelease();
        MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
        MainGameUIManager.popupPanels.Remove(this.gameObject);
    }

    public void AntiAliasing() 
    {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        GameManager.MGameData.MPlayerInfo.antialiasing = !GameManager.MGameData.MPlayerInfo.antialiasing;
        this["switch1"].Set(GameManager.MGameData.MPlayerInfo.antialiasing ? "开" : "关");
        this["switchicon1"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.antialiasing);
        this["mask1"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.antialiasing);
        MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
        // Applies the setting to each camera in Camera.allCameras, which lists only enabled
        // cameras, so a camera disabled right now keeps its old effect state. The same switch also
        // turns GlobalFog on or off.
        for (int i = 0; i < Camera.allCameras.Length; i++)
        {
            Antialiasing a = Camera.allCameras[i].GetComponent <Antialiasing>();
            if (a != null) 
            {
                a.enabled = GameManager.MGameData.MPlayerInfo.antialiasing;
            }
            GlobalFog g = Camera.allCameras[i].GetComponent<GlobalFog>();
            if (g != null)
            {
                g.enabled = GameManager.MGameData.MPlayerInfo.antialiasing;
            }
        }
    }

    public void Shadow() 
    {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        GameManager.MGameData.MPlayerInfo.shadow = !GameManager.MGameData.MPlayerInfo.shadow;
        this["switch2"].Set(GameManager.MGameData.MPlayerInfo.shadow ? "开" : "关");
        this["switchicon2"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.shadow);
        this["mask2"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.shadow);
        MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
        // On allows hard shadows only. Off disables shadows in QualitySettings.
        QualitySettings.shadows = GameManager.MGameData.MPlayerInfo.shadow ? ShadowQuality.HardOnly : ShadowQuality.Disable;
    }

    public void Music() 
    {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        GameManager.MGameData.MPlayerInfo.music = !GameManager.MGameData.MPlayerInfo.music;
        this["switch3"].Set(GameManager.MGameData.MPlayerInfo.music ? "开" : "关");
        this["switchicon3"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.music);
        this["mask3"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.music);
        MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
        // Music on restores background volume to 0.5 and restarts the background track. Off only
        // sets the volume to 0.
        MonoSingleton<AudioManager>.ShareInstance.ChangeBGVolume(GameManager.MGameData.MPlayerInfo.music ? 0.5f : 0);
        if (GameManager.MGameData.MPlayerInfo.music) 
        {
            MonoSingleton<MusicProxyManager>.ShareInstance.PlayBGM();
        }
    }

    public void Sound() 
    {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        GameManager.MGameData.MPlayerInfo.sound = !GameManager.MGameData.MPlayerInfo.sound;
        this["switch4"].Set(GameManager.MGameData.MPlayerInfo.sound ? "开" : "关");
        this["switchicon4"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.sound);
        this["mask4"].target.gameObject.SetActive(!GameManager.MGameData.MPlayerInfo.sound);
        MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
        // Sound effect volume follows the same 0.5 or 0 rule as music.
        MonoSingleton<AudioManager>.ShareInstance.ChangeFXVolume(GameManager.MGameData.MPlayerInfo.sound ? 0.5f : 0);
    }

    public void Language() 
    {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        // Any stored value other than "English" switches to "English". Only "English" switches to
        // the Chinese value.
        GameManager.MGameData.MPlayerInfo.language = GameManager.MGameData.MPlayerInfo.language.Equals("English") ? "简体中文" : "English";
        this["language"].Set(GameManager.MGameData.MPlayerInfo.language);
        this["languageicon"].Set(GameManager.MGameData.MPlayerInfo.language.Equals("English") ? "en" : "cn");
        MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
        // The string just saved is also passed to Localization.language, so the saved language and
        // the active language stay the same.
        Localization.language = GameManager.MGameData.MPlayerInfo.language;
    }

    public void ContactUs() 
    {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        // Only opens the contact popup. Nothing is saved.
        ContactUsPopup.ShowContactUsPopup();
    }
}

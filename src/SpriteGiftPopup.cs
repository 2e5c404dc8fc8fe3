/*
 * Opens the gift popup prefab under the main UI root, sets its "diamond" label, and credits 5
 * diamonds as soon as it is initialised. The popup is kept in MainGameUIManager.popupPanels until
 * OnRelease removes it.
 */
using UnityEngine;

public class SpriteGiftPopup : BaseUI
{
    public static GameObject ShowSpriteGiftPopup()
    {
        GameObject pGO = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/Sprite'sGiftPopup"));
        SpriteGiftPopup pPopup = pGO.GetComponent<SpriteGiftPopup>();
        pPopup.gameObject.name = "Sprite'sGiftPopup";
        pPopup.InitUI();

        MainGameUIManager.popupPanels.Add(pGO);
        return pPopup.gameObject;
    }

    protected override void OnRelease()
    {
        base.OnRelease();

        MainGameUIManager.popupPanels.Remove(gameObject);
    }
    private void InitUI()
    {
        this["diamond"].Set("diamondspace5");
        MonoSingleton<GameListener>.ShareInstance.AddDiamond(5);
    }
}

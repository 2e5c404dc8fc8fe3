/*
 * Opens the avatar picker popup and fills its grid with one SelectHeadCtrl per avatar, all sharing
 * the caller's callback.
 */
using UnityEngine;

public class SelectHeadPopup : BaseUI
{
    private System.Action<string> onUpdateHead;

    public static GameObject ShowSelectHeadPopup(System.Action<string> _onUpdateHead)
    {
        GameObject _self = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/SelectHeadPopup"));
        SelectHeadPopup _script = _self.GetComponent<SelectHeadPopup>();
        _script.gameObject.name = "SelectHeadPopup";
        _script.onUpdateHead = _onUpdateHead;
        _script.InitUI();
        MainGameUIManager.popupPanels.Add(_self);
        return _script.gameObject;
    }

    void InitUI() 
    {
        ShowHeadList();
    }

    private void ShowHeadList() 
    {
        // Creates cells with ids 1 to 186, exactly the range SelectHeadCtrl maps to sprite names.
        for (int i = 0; i < 186; i++)
        {
            SelectHeadCtrl.ShowSelectHeadCtrl(this["headgrid"].target.gameObject, i + 1,onUpdateHead);
        }
    }

    override protected void OnRelease()
    {
        base.OnRelease();
        MainGameUIManager.popupPanels.Remove(this.gameObject);
    }

    /// <summary>
    /// Static, so the current selection is shared across all cells and outlives any single popup
    /// instance.
    /// </summary>
    public static SelectHeadCtrl curHead = null;
}

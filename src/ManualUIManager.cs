/*
 * Builds the manual panel under the UI root, and while it is open keeps GameLogin3D's _isShowPanel
 * flag raised and the panel listed in MainGameUIManager.popupPanels. InitUI feeds every static
 * material record to ManualCtrl.ShowManual in groups of three under the "manualgrid" child.
 * ClickClose goes through Release to OnRelease, which lowers the flag and removes the list entry.
 */
using UnityEngine;
using System.Collections.Generic;

// 图鉴面板
public class ManualUIManager : BaseUI
{
    public static GameObject ShowManualUI()
    {
        GameObject _gameObject = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/ManualUIPanel"));

        ManualUIManager _manualUIManager = _gameObject.GetComponent<ManualUIManager>();
        _manualUIManager.gameObject.name = "ManualUI";
        _manualUIManager.InitUI();
        MainGameUIManager.popupPanels.Add(_gameObject);
        return _manualUIManager.gameObject;
    }

    private void InitUI()
    {
        MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
        List<StMaterial> _list = new List<StMaterial>();
        List<StMaterial> _allList = MonoSingleton<DBManager>.ShareInstance.MStMaterialDB.GetObjects();
        foreach (StMaterial _stMaterial in _allList)
        {
            _list.Add(_stMaterial);
            // One list object is reused: it is handed over once it holds three items and is then
            // cleared for the next group.
            if (_list.Count == 3)
            {
                ManualCtrl.ShowManual(this["manualgrid"].target.gameObject, _list);
                _list.Clear();
            }
        }
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
        MainGameUIManager.popupPanels.Remove(this.gameObject);
    }

    public void ClickClose()
    {
        MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        Release();
    }
}

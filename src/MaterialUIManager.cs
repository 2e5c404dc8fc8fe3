/*
 * Opens the material panel under the UI root, raises GameLogin3D's _isShowPanel and lists the
 * panel in MainGameUIManager.popupPanels. InitUI adds one MaterialCtrl entry to "materialgrid" for
 * each record in the player's material table. ClickClose plays the click sound and calls Release,
 * whose OnRelease lowers the flag and removes the list entry.
 */
using UnityEngine;
using System.Collections.Generic;

// 材料面板
public class MaterialUIManager : BaseUI 
{
	public static GameObject ShowMaterialUI()
	{
		GameObject _gameObject = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/MaterialUIPanel"));
		
		MaterialUIManager _materialUIManager = _gameObject.GetComponent<MaterialUIManager>();
		_materialUIManager.gameObject.name = "MaterialUIPanel";
		_materialUIManager.InitUI();
		MainGameUIManager.popupPanels.Add(_gameObject);
		return _materialUIManager.gameObject;
	}
	
	private void InitUI()
    {
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		List<DyMaterial> _materialList = MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.GetObjects();
        // A null or empty table leaves the grid empty.
        if (_materialList != null && _materialList.Count > 0)
        {
            foreach (DyMaterial _dyMaterial in _materialList)
            {
                MaterialCtrl.ShowMaterial(this["materialgrid"].target.gameObject, _dyMaterial);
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

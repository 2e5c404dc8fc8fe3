using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equipment tab of the bottom bar: the owned pieces of one type (weapon, wing, shoulder, armor,
/// light; the sub-tabs "0".."4"), each one worn with its button or enhanced through
/// EquipmentUpgradePopup. Enhancing costs as many spare copies as the piece's level, so it needs
/// count > level (count includes the piece itself).
/// </summary>
public class EquipmentUIManager : BaseUI
{
	private static EquipmentUIManager _instance = null;

	// Covers the tab while the player owns no equipment; the guide hands out the first weapon.
	public GameObject _blackGuide;

	private int curType;
	private List<EquipmentCtrl> equipList = new List<EquipmentCtrl>();
	private List<int> newEquipments = new List<int>();
	private UIGrid _grid;
	private UIPanel panel;

	public static EquipmentUIManager ShareInstance
	{
		get
		{
			return _instance;
		}
	}

	public static GameObject ShowEquipmentUI(GameObject parent)
	{
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/EquipmentUIPanel"));
		EquipmentUIManager equipment = go.GetComponent<EquipmentUIManager>();
		equipment.gameObject.name = "EquipmentPanel";
		equipment.InitUI();

		return equipment.gameObject;
	}

	private void InitUI()
	{
		_grid = this["equipgrid"].target.gameObject.GetComponent<UIGrid>();
		panel = this["panel"].target.GetComponent<UIPanel>();
		UIState = UIDefine.UI_State_Enum.E_Ready;
		ShowSubPanel("0");
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		_instance = this;
	}

	/// <summary>
	/// Shows the pieces of type index + 1. The list is rebuilt only for another type: the guide keeps
	/// the first button it got before it calls this.
	/// </summary>
	public void ShowSubPanel(string index)
	{
		int type = int.Parse(index) + 1;
		this["select"].Set(this["tabgrid"].target.transform.GetChild(type - 1).localPosition);
		if (type != curType)
		{
			curType = type;
			UpdateSelf();
		}
	}

	public void UpdateSelf()
	{
		while (_grid.transform.childCount > 0)
		{
			GameObject.DestroyImmediate(_grid.transform.GetChild(0).gameObject);
		}
		equipList.Clear();
		List<DyEquipment> dyEquipments = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetObjects();
		_blackGuide.SetActive(dyEquipments == null || dyEquipments.Count == 0);
		if (dyEquipments != null)
		{
			foreach (DyEquipment dyEquipment in dyEquipments)
			{
				StEquipment stEquipment = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(dyEquipment.st_id);
				if (stEquipment.type == curType)
				{
					equipList.Add(EquipmentCtrl.ShowEquipment(_grid.gameObject, stEquipment, dyEquipment));
				}
			}
		}
		_grid.Reposition();
		// The pieces are on view now, so none counts as new any more.
		newEquipments.Clear();
		MainGameUIManager.ShareInstance.UpdateEquipmentUIReminder(0);
	}

	/// <summary>
	/// Wears the piece in place of the worn one of its type and recomputes the equipment bonuses.
	/// </summary>
	public void Equip(StEquipment stEquipment, DyEquipment dyEquipment)
	{
		if (dyEquipment.isequiped)
		{
			return;
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		foreach (DyEquipment other in MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetObjects())
		{
			if (other.isequiped && MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(other.st_id).type == stEquipment.type)
			{
				other.isequiped = false;
				MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Update(other);
			}
		}
		dyEquipment.isequiped = true;
		MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Update(dyEquipment);

		PlayerInfo info = GameManager.MGameData.MPlayerInfo;
		switch (stEquipment.type)
		{
			case 1:
				info.curweaponid = stEquipment.id;
				break;
			case 2:
				info.curwingid = stEquipment.id;
				break;
			case 3:
				info.curshoulderid = stEquipment.id;
				break;
			case 4:
				info.curarmorid = stEquipment.id;
				break;
			case 5:
				info.curlightid = stEquipment.id;
				break;
		}
		MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(info);
		PlayerCtrl.ShareInstance.ChangeSelfWear(stEquipment.type, stEquipment.wearIndex);

		MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.UpdateTempValue();
		MonoSingleton<GameInput>.ShareInstance.UpdateSkillData();
		UpdateSelf();

		if (GuideManager.ShareInstance.GuideIndex == 15)
		{
			GuideManager.ShareInstance.SaveGuideIndex(16);
			GuideManager.ShareInstance.GuideShowNext();
		}
	}

	public void Upgrade(StEquipment stEquipment, DyEquipment dyEquipment)
	{
		if (dyEquipment.count <= dyEquipment.level)
		{
			return;
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		EquipmentUpgradePopup.ShowEquipmentUpgradePopup(stEquipment, dyEquipment, UpdateSelf);
	}

	public GameObject GetBtnOne()
	{
		return equipList[0]["btn"].target.gameObject;
	}

	/// <summary>
	/// Counts a newly got piece for the tab's badge; returns how many are new since last shown.
	/// </summary>
	public int UIReminder(int newEquipmentID)
	{
		if (newEquipmentID > 0 && !newEquipments.Contains(newEquipmentID))
		{
			newEquipments.Add(newEquipmentID);
		}
		return newEquipments.Count;
	}

	public void UpdateUIPanelClipSize(bool full)
	{
		HeroUIManager.UpdateUIPanelClipSize(panel, _grid, full);
	}

	public void DisableSpring()
	{
		panel.GetComponent<UIScrollView>().DisableSpring();
	}
}

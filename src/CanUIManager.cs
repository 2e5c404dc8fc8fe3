/*
 * Runs the can tab. ShowCanUI instantiates the panel, and OnAwake registers the instance. InitUI
 * caches the grid and panel, then calls UpdateCans. UpdateCans rebuilds a row for each can with a
 * positive count and gives each row the DeleteCan and UseCan callbacks. ClickMake passes
 * UpdateCans to the can maker so that made cans show up. Guide steps 10 and 11 are advanced from
 * here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Can tab of the bottom bar: the owned cans, the can maker, the material and recipe books.
/// </summary>
public class CanUIManager : BaseUI
{
	private static CanUIManager _instance = null;

	/// <summary>
	/// The list mirrors the grid's rows. UpdateCans clears it, and DeleteCan prunes single entries.
	/// </summary>
	public List<CanCtrl> canList = new List<CanCtrl>();

	private Action onUseCan;
	private UIGrid _grid;
	private UIPanel panel;

	public static CanUIManager ShareInstance
	{
		get
		{
			return _instance;
		}
	}

	public static GameObject ShowCanUI(GameObject parent, Action _onUseCan)
	{
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/CanUIPanel"));
		CanUIManager can = go.GetComponent<CanUIManager>();
		can.gameObject.name = "CanPanel";
		can.onUseCan = _onUseCan;
		can.InitUI();

		return can.gameObject;
	}

	private void InitUI()
	{
		_grid = this["cangrid"].target.gameObject.GetComponent<UIGrid>();
		panel = this["panel"].target.GetComponent<UIPanel>();
		UpdateCans();
		UIState = UIDefine.UI_State_Enum.E_Ready;
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		_instance = this;
	}

	public void UpdateCans()
	{
		// DestroyImmediate lowers childCount at once; otherwise this loop would not end.
		while (_grid.transform.childCount > 0)
		{
			GameObject.DestroyImmediate(_grid.transform.GetChild(0).gameObject);
		}
		canList.Clear();
		List<DyCan> cans = MonoSingleton<DBManager>.ShareInstance.MDyCanDB.GetObjects();
		if (cans != null)
		{
			foreach (DyCan dyCan in cans)
			{
				// A record that is down to zero stays in the table but gets no row.
				if (dyCan.num > 0)
				{
					StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID(dyCan.st_id);
					canList.Add(CanCtrl.ShowCan(_grid.gameObject, stCan, dyCan, DeleteCan, UseCan));
				}
			}
		}
		_grid.Reposition();
	}

	private void DeleteCan(int stId)
	{
		// This does nothing when no row has that static id.
		CanCtrl can = canList.Find(c => c.stCan.id == stId);
		if (can != null)
		{
			canList.Remove(can);
			GameObject.DestroyImmediate(can.gameObject);
		}
	}

	/// <summary>
	/// After a can is eaten: the buff icons in the main bar and the list follow the new data.
	/// </summary>
	private void UseCan()
	{
		onUseCan();
		UpdateCans();
		// Stage 3 of the can guide ends only after a can has been eaten through this row.
		if (GuideManager.ShareInstance.GuideIndex == 11 && GuideManager.ShareInstance._guideEatCanon == 3)
		{
			GuideManager.ShareInstance.GuideElevenEnd3();
		}
	}

	public void UpdateUIReminder(bool active)
	{
		this["reminder"].target.gameObject.SetActive(active);
	}

	public void ClickMake()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		// CanMakerPopup calls UpdateCans after each make.
		CanMakerPopup.ShowCanMakerPopup(UpdateCans);
		// Guide step 10 moves on to pointing inside the maker that was just opened.
		if (GuideManager.ShareInstance.GuideIndex == 10)
		{
			GuideManager.ShareInstance.GuideElevenNext();
			GuideManager.ShareInstance.GuideElevenLast();
		}
	}

	public void OpenMaterialUI()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		MaterialUIManager.ShowMaterialUI();
	}

	public void OpenManualUI()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		ManualUIManager.ShowManualUI();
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

/*
 * Runs the artifact tab. ShowArtifactUI instantiates the panel, and OnAwake registers the instance
 * and an E_Artifact_Change listener. InitUI caches the grid and the clip panel, then UpdateSelf
 * rebuilds one row per owned artifact. FindArtifact and Upgrade both take the same steps: check
 * the points, write the owned record, refresh the artifact service's cached value for the buff,
 * then pay through SubArtifact. The message SubArtifact sends brings UpdateSelf back, so neither
 * method redraws anything itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Artifact tab of the bottom bar. Artifact points (from rebirth) buy a random artifact not yet
/// owned, at findArtifactPrice = owned count + 1, and raise an owned one's level; the cost of
/// going up from level L is the L-th entry of its comma-separated artifactpoints (the last entry
/// for higher levels).
/// </summary>
public class ArtifactUIManager : BaseUI
{
	private static ArtifactUIManager _instance = null;

	/// <summary>
	/// UpdateSelf sets this on each rebuild, and FindArtifact charges it. int.MaxValue marks that
	/// nothing is left to find and shows as "-".
	/// </summary>
	public int findArtifactPrice;

	private UIGrid _grid;
	private UIPanel panel;

	public static ArtifactUIManager ShareInstance
	{
		get
		{
			return _instance;
		}
	}

	public static GameObject ShowArtifactUI(GameObject parent)
	{
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/ArtifactUIPanel"));
		ArtifactUIManager artifact = go.GetComponent<ArtifactUIManager>();
		artifact.gameObject.name = "ArtifactPanel";
		artifact.InitUI();

		return artifact.gameObject;
	}

	private void InitUI()
	{
		_grid = this["artifactgrid"].target.gameObject.GetComponent<UIGrid>();
		panel = this["panel"].target.GetComponent<UIPanel>();
		UpdateSelf();
		UIState = UIDefine.UI_State_Enum.E_Ready;
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		_instance = this;
		// The listener is removed in OnRelease, so a released panel is no longer rebuilt.
		Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_Artifact_Change.ToString(), MessageArtifactChange);
	}

	protected override void OnRelease()
	{
		base.OnRelease();
		Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_Artifact_Change.ToString(), MessageArtifactChange);
	}

	public void MessageArtifactChange(MessageInfo mess)
	{
		UpdateSelf();
	}

	private void UpdateSelf()
	{
		// DestroyImmediate lowers childCount at once, which lets the loop end. Reposition then
		// lays out only the new rows.
		while (_grid.transform.childCount > 0)
		{
			GameObject.DestroyImmediate(_grid.transform.GetChild(0).gameObject);
		}
		List<DyArtifact> dyArtifacts = MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.GetObjects();
		// A null list counts as none owned. With 2 of 5 owned, the next find costs 3.
		int count = dyArtifacts == null ? 0 : dyArtifacts.Count;
		// With every artifact owned there is nothing left to find.
		findArtifactPrice = count < MonoSingleton<DBManager>.ShareInstance.MStArtifactDB.GetObjects().Count ? count + 1 : int.MaxValue;
		this["artifact"].Set(GameManager.MGameData.MPlayerInfo.artifact.ToString());
		this["price"].Set(findArtifactPrice == int.MaxValue ? "-" : findArtifactPrice.ToString());
		if (dyArtifacts != null)
		{
			foreach (DyArtifact dyArtifact in dyArtifacts)
			{
				StArtifact stArtifact = MonoSingleton<DBManager>.ShareInstance.MStArtifactDB.GetObjectByID(dyArtifact.st_id);
				ArtifactCtrl.ShowArtifact(_grid.gameObject, stArtifact, dyArtifact, UpgradePrice(stArtifact, dyArtifact.level));
			}
		}
		_grid.Reposition();
	}

	private int UpgradePrice(StArtifact stArtifact, int level)
	{
		string[] points = stArtifact.artifactpoints.Split(',');
		// Level L reads entry L - 1, clamped to the last entry. With "5,10,20", level 2 costs 10
		// and level 7 costs 20. level must be at least 1; FindArtifact starts new artifacts there.
		return int.Parse(points[Mathf.Min(level, points.Length) - 1]);
	}

	public void FindArtifact()
	{
		int price = findArtifactPrice;
		if (GameManager.MGameData.MPlayerInfo.artifact < price)
		{
			return;
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		// The candidates are the static artifacts that have no owned record yet.
		List<StArtifact> notOwned = MonoSingleton<DBManager>.ShareInstance.MStArtifactDB.GetObjects().FindAll(st => MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.GetDyArtifactByStID(st.id) == null);
		// Random.Range with ints excludes the upper bound, so each candidate is equally likely.
		StArtifact stArtifact = notOwned[Random.Range(0, notOwned.Count)];
		DyArtifact dyArtifact = new DyArtifact();
		dyArtifact.st_id = stArtifact.id;
		dyArtifact.level = 1;
		// unlockpoint keeps the price that was paid for this artifact.
		dyArtifact.unlockpoint = price;
		MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.Insert(dyArtifact);
		// The cached value for the buff is refreshed before SubArtifact recomputes the game's
		// values.
		MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.UpdateTempValueOne(stArtifact.buff);
		// Saves the points, recomputes the game's values and sends E_Artifact_Change (list refresh).
		MonoSingleton<GameListener>.ShareInstance.SubArtifact(price);
	}

	public void Upgrade(StArtifact stArtifact, DyArtifact dyArtifact)
	{
		// The price comes from the level before the increment below.
		int price = UpgradePrice(stArtifact, dyArtifact.level);
		if (GameManager.MGameData.MPlayerInfo.artifact < price)
		{
			return;
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		dyArtifact.level++;
		MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.Update(dyArtifact);
		MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.UpdateTempValueOne(stArtifact.buff);
		MonoSingleton<GameListener>.ShareInstance.SubArtifact(price);
	}

	public void OpenArtifactManualUI()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		ArtifactManualUIManager.ShowArtifactManualUI();
	}

	public void UpdateUIPanelClipSize(bool full)
	{
		// The clip sizing is shared with the other tabs through HeroUIManager.
		HeroUIManager.UpdateUIPanelClipSize(panel, _grid, full);
	}

	public void DisableSpring()
	{
		panel.GetComponent<UIScrollView>().DisableSpring();
	}
}

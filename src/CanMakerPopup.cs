using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The can maker: one row per recipe (the first can of each buff type, ids 2, 6, 10, ...). Making
/// takes one of each of the recipe's three materials and gives one can of that type, its quality
/// (the 1st to 4th can of the type) rolled with the maker's quality weights.
/// </summary>
public class CanMakerPopup : BaseUI
{
	private Action onMake;

	public static GameObject ShowCanMakerPopup(Action _onMake)
	{
		GameObject go = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/CanMakerPopup"));
		CanMakerPopup popup = go.GetComponent<CanMakerPopup>();
		// GuideManager finds the first make button by the path below this name.
		popup.gameObject.name = "CanMakerPopup";
		popup.onMake = _onMake;
		popup.InitUI();
		MainGameUIManager.popupPanels.Add(go);
		return popup.gameObject;
	}

	private void InitUI()
	{
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		ShowRecipes();
	}

	private void ShowRecipes()
	{
		Transform cans = this["cans"].target.transform;
		while (cans.childCount > 0)
		{
			GameObject.DestroyImmediate(cans.GetChild(0).gameObject);
		}
		List<StCan> stCans = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjects();
		foreach (StCan stCan in stCans)
		{
			if ((stCan.id - 1) % 4 == 1)
			{
				CanMakerCtrl.ShowCanMaker(cans.gameObject, stCan, Make);
			}
		}
		cans.GetComponent<UIGrid>().Reposition();
	}

	private void Make(StCan recipe)
	{
		string[] materials = recipe.materials.Split(',');
		List<DyMaterial> dms = new List<DyMaterial>();
		foreach (string m in materials)
		{
			DyMaterial dm = MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.GetDyMaterialByStID(int.Parse(m));
			if (dm == null || dm.num <= 0)
			{
				return;
			}
			dms.Add(dm);
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		foreach (DyMaterial dm in dms)
		{
			dm.num--;
			MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Update(dm);
		}

		int quality = RollQuality();
		int stId = recipe.id + quality - 1;
		DyCan dyCan = MonoSingleton<DBManager>.ShareInstance.MDyCanDB.GetDyCanByStID(stId);
		if (dyCan == null)
		{
			dyCan = new DyCan();
			dyCan.st_id = stId;
			dyCan.level = quality;
			dyCan.num = 1;
			MonoSingleton<DBManager>.ShareInstance.MDyCanDB.Insert(dyCan);
		}
		else
		{
			dyCan.num++;
			MonoSingleton<DBManager>.ShareInstance.MDyCanDB.Update(dyCan);
		}
		onMake();
		ShowRecipes();

		// In the can guide the made can is eaten next: the guide points at it and CanUsePopup
		// waits for stage 2.
		if (GuideManager.ShareInstance.GuideIndex == 10)
		{
			GuideManager.ShareInstance.SaveGuideIndex(11);
			PlayerPrefs.SetInt("guideEatCanon", 2);
			GuideManager.ShareInstance._guideEatCanon = 2;
			Release();
			GuideManager.ShareInstance.GuideElevenEnd2();
		}
	}

	/// <summary>
	/// Quality 1 to 4, weighted by the maker's quality1..quality4.
	/// </summary>
	private int RollQuality()
	{
		DyCanMaker maker = MonoSingleton<DBManager>.ShareInstance.MDyCanMakerDB.GetObjectByID(1);
		float[] weights = { maker.quality1, maker.quality2, maker.quality3, maker.quality4 };
		float roll = UnityEngine.Random.Range(0f, weights[0] + weights[1] + weights[2] + weights[3]);
		for (int q = 0; q < 3; q++)
		{
			if (roll <= weights[q])
			{
				return q + 1;
			}
			roll -= weights[q];
		}
		return 4;
	}

	protected override void OnRelease()
	{
		base.OnRelease();
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		MainGameUIManager.popupPanels.Remove(gameObject);
	}

	public void ClickClose()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		Release();
	}
}

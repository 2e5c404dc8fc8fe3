/*
 * Builds a manual popup listing the given materials and the cans the database returns for them;
 * ShowManual instantiates the prefab, stores the list and fills the labels in one pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManualCtrl : BaseUI
{
	private List<StMaterial> materialList;

	public static GameObject ShowManual(GameObject parent, List<StMaterial> _materialList)
	{
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/ManualCtrl"));
		ManualCtrl ui = go.GetComponent<ManualCtrl>();
		ui.gameObject.name = "Manual";
		ui.materialList = _materialList;
		ui.InitUI();
		return ui.gameObject;
	}

	private void InitUI()
	{
		string materials = string.Empty;
		for (int i = 0; i < materialList.Count; i++)
		{
			materials += materialList[i].id + ",";
			this["material" + (i + 1) + "icon"].Set("material" + materialList[i].id);
			this["material" + (i + 1) + "name"].Set(materialList[i].name);
		}
		// Drops the trailing comma, so ids 3 and 5 give "3,5"; an empty list makes Remove throw.
		materials = materials.Remove(materials.Length - 1, 1);
		List<StCan> cans = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetStCansByMaterials(materials);
		for (int j = 0; j < cans.Count; j++)
		{
			this["can" + (j + 1) + "icon"].Set("canned" + cans[j].id);
			// Puts everything from the first '(' on a second line; a name without '(' makes Insert
			// throw.
			string cname = cans[j].name.Insert(cans[j].name.IndexOf('('), "\n");
			this["can" + (j + 1) + "name"].Set(cname);
			this["can" + (j + 1) + "desc"].Set(cans[j].desc);
		}
	}
}

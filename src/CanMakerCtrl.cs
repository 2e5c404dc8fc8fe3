using System;
using UnityEngine;

/// <summary>
/// One recipe row of the can maker: the can type, its three materials with the owned counts and
/// the make button.
/// </summary>
public class CanMakerCtrl : BaseUI {
	private StCan stCan;
	private Action<StCan> onMake;

	public static CanMakerCtrl ShowCanMaker(GameObject parent, StCan _stCan, Action<StCan> _onMake){
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject> ("UI/MainGame/CanMakerCtrl"));
		CanMakerCtrl cmc = go.GetComponent<CanMakerCtrl> ();
		// GuideManager finds the first row's make button by this name.
		cmc.gameObject.name = "CanMaker";
		cmc.stCan = _stCan;
		cmc.onMake = _onMake;
		cmc.InitUI ();
		cmc.UIState = UIDefine.UI_State_Enum.E_Ready;
		return cmc;
	}

	private void InitUI(){
		this ["icon"].Set ("canned" + stCan.id);
		this ["name"].Set (stCan.name);
		string[] materials = stCan.materials.Split (',');
		for (int k = 0; k < materials.Length; k++) {
			DyMaterial dm = MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.GetDyMaterialByStID (int.Parse (materials [k]));
			this ["material" + (k + 1)].Set ("material" + materials [k]);
			this ["material" + (k + 1) + "num"].Set (dm == null ? 0 : dm.num);
		}
	}

	public void ClickMake(){
		onMake (stCan);
	}
}

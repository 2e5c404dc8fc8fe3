/*
 * Builds one row for a can the player owns. InitUI also looks up the buff record for the can's
 * type. A tap passes the can, that buff record and both callbacks from CanUIManager to
 * CanUsePopup.
 */
using System;
using UnityEngine;

/// <summary>
/// One owned can in the can tab; a tap opens CanUsePopup to eat it.
/// </summary>
public class CanCtrl : BaseUI {
	public StCan stCan;
	public DyCan dyCan;
	public DyCanBuff dyCanBuff;
	/// <summary>
	/// This receives the static can id of the row to remove, and CanUIManager.DeleteCan matches
	/// rows on it.
	/// </summary>
	public Action<int> onDeleteCan;
	public Action onUseCan;

	public static CanCtrl ShowCan(GameObject parent, StCan _stCan, DyCan _dyCan, Action<int> _onDeleteCan, Action _onUseCan){
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject> ("UI/MainGame/CanCtrl"));
		CanCtrl cc = go.GetComponent<CanCtrl> ();
		cc.gameObject.name = "Can";
		cc.stCan = _stCan;
		cc.dyCan = _dyCan;
		cc.onDeleteCan = _onDeleteCan;
		cc.onUseCan = _onUseCan;
		cc.InitUI ();
		cc.UIState = UIDefine.UI_State_Enum.E_Ready;
		return cc;
	}

	private void InitUI(){
		this ["icon"].Set ("canned" + stCan.id);
		this ["name"].Set (stCan.name);
		this ["num"].Set ("x" + dyCan.num);
		// Each type covers four consecutive ids from 2, so integer division gives ids 2 to 5 type
		// 0 and ids 6 to 9 type 1.
		dyCanBuff = MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.GetDyCanBuffByType ((stCan.id - 2) / 4);
	}

	public void ClickCan(){
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick ();
		CanUsePopup.ShowCanUsePopup (stCan, dyCanBuff, onDeleteCan, onUseCan);
	}
}

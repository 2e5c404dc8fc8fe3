/*
 * Draws one talent node. ShowSkillTree instantiates the node prefab under a slot, stores the
 * static talent and a selection callback, then paints the node. UpdateUI looks up the player's
 * saved record for the talent and draws the icon and connector white when unlocked and grey when
 * not. Select hands the talent and this node to the callback.
 */
using System;
using UnityEngine;

public class SkillTreeCtrl : BaseUI
{
	private StSkillTree stSkillTree;
	
	private Action<StSkillTree, SkillTreeCtrl> onSelect;
	
	public static SkillTreeCtrl ShowSkillTree(GameObject parent, StSkillTree _stSkillTree, Action<StSkillTree, SkillTreeCtrl> _onSelect)
	{
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/SkillTreeCtrl"));
		
		var ctrl = go.GetComponent<SkillTreeCtrl>();
		
		ctrl.gameObject.name = "SkillTree";
		
		// These fields must be set before InitUI, because UpdateUI reads stSkillTree.
		ctrl.stSkillTree = _stSkillTree;
		
		ctrl.onSelect = _onSelect;
		
		ctrl.UIState = UIDefine.UI_State_Enum.E_Ready;
		
		ctrl.InitUI();
		
		return ctrl;
	}
	
	private void InitUI()
	{
		UpdateUI();
	}
	
	private DySkillTree dySkillTree;
	
	public void UpdateUI()
	{
		dySkillTree = DBManager.ShareInstance.MDySkillTreeDB.GetDySkillTreeByStID(stSkillTree.id);
		
		this["icon"].Set("skilltree_" + stSkillTree.id);
		
		this["color"].Set(dySkillTree == null ? Color.grey : Color.white);
		
		// The connector is hidden when pre_id + 1 is a multiple of 5: pre_id 4 gives 5 % 5 = 0 and
		// hides it, while pre_id 0 gives 1 and shows it.
		this["line"].target.gameObject.SetActive((stSkillTree.pre_id+1)%5 != 0);
		
		this["line"].Set(dySkillTree == null ? Color.grey : Color.white);
	}
	
	public void Select()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		
		onSelect(stSkillTree, GetComponent<SkillTreeCtrl>());
	}
}

/*
 * Runs the talent panel. On wake it caches the unlocked-talent records, fills the skill point and
 * diamond readouts, builds one SkillTreeCtrl per static talent and selects the talent with id 1.
 * Selecting a node shows its details and enables unlocking only when the talent is locked, its
 * prerequisite is unlocked or it has none, and enough skill points remain. Unlock and Reset write
 * the player's records and points, refresh the game-data caches and the affected views.
 * dySkillTrees, reloaded by UpdateUI, is both what Reset refunds and what gates the reset button.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillTreeUIManager : BaseUI
{
	private StSkillTree curStSkillTree;
	private SkillTreeCtrl curSkillTreeCtrl;

	/// <summary>
	/// One control per static talent, kept so that Reset can repaint them all.
	/// </summary>
	private List<SkillTreeCtrl> stSkillTreeCtrls = new List<SkillTreeCtrl>();
    /// <summary>
    /// Unlocked-talent records as of the last UpdateUI; Reset deletes exactly these rows.
    /// </summary>
    private List<DySkillTree> dySkillTrees = new List<DySkillTree>();

	public SkillTreeUIManager()
	{
	}


	private void InitUI()
	{
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		MainGameUIManager.popupPanels.Add(this.gameObject);
		UpdateUI();
		ShowSkillTreeList();
        DataRecorder.Begin("打开技能树界面");
    }
	
	/// <summary>
	/// The currency listener added here is removed in OnRelease, which also clears the popup entry
	/// and the _isShowPanel flag that InitUI set.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
		gameObject.name = "SkillTreeUI";
		InitUI();
		UIState = UIDefine.UI_State_Enum.E_Ready;
		Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_Currency_Change.ToString(), MessageCurrencyChange);
	}
	
	protected override void OnRelease()
	{
		base.OnRelease();
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		MainGameUIManager.popupPanels.Remove(this.gameObject);
		Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_Currency_Change.ToString(), MessageCurrencyChange);
	}

	public void MessageCurrencyChange(MessageInfo mess)
	{
		this["diamond"].Set(GameManager.MGameData.MPlayerInfo.diamond.ToString());
		// Reset is enabled only with at least one unlocked talent and at least 100 diamonds, the
		// amount Reset takes.
		this["resetbtn"].Set((dySkillTrees != null && dySkillTrees.Count > 0) && GameManager.MGameData.MPlayerInfo.diamond >= 100);
		this["resetbg1"].Set((dySkillTrees != null && dySkillTrees.Count > 0) && GameManager.MGameData.MPlayerInfo.diamond >= 100 ? ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg1) : ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg1));
		this["resetbg2"].Set((dySkillTrees != null && dySkillTrees.Count > 0) && GameManager.MGameData.MPlayerInfo.diamond >= 100 ? ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg3) : ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg3));
	}

	private void UpdateUI()
	{
        dySkillTrees = DBManager.ShareInstance.MDySkillTreeDB.GetObjects();
		this["skillpoint"].Set(GameManager.MGameData.MPlayerInfo.skillpoint + "[FFEA47]个技能点可用");
		// Passes null because MessageCurrencyChange never reads its argument.
		MessageCurrencyChange(null);
	}
	
	private void ShowSkillTreeList()
	{
		List<StSkillTree> list = DBManager.ShareInstance.MStSkillTreeDB.GetObjects();

        foreach (StSkillTree st in list)
		{
			// Each talent goes into child (id - 1) % 10 of the "skilltree" + type container, so id
			// 13 of type 2 lands in child 2 of skilltree2.
			SkillTreeCtrl skillTreeCtrl = SkillTreeCtrl.ShowSkillTree(this["skilltree" + st.type].target.transform.GetChild((st.id - 1) % 10).gameObject, st, SelectSkillTree);
			
			if (st.id == 1)
			{
				SelectSkillTree(st, skillTreeCtrl);
			}
			
			stSkillTreeCtrls.Add(skillTreeCtrl);
		}
		
	}
	
	private void SelectSkillTree(StSkillTree stSkillTree, SkillTreeCtrl parent)
	{

		curStSkillTree = stSkillTree;
		curSkillTreeCtrl = parent;

		// Reparents the selection marker under the chosen node and then sets it with Vector3.zero.
		this["select"].target.transform.parent = parent.transform;
		this["select"].Set(Vector3.zero);

		this["icon"].Set("skilltree_" + stSkillTree.id);
		this["name"].Set(stSkillTree.name);
		this["desc"].Set(stSkillTree.desc);
		
		DySkillTree dySkillTree = DBManager.ShareInstance.MDySkillTreeDB.GetDySkillTreeByStID(stSkillTree.id);
		
		// The unlock button exists only while the talent is locked.
		this["button"].target.gameObject.SetActive(dySkillTree == null);
		
		if (dySkillTree == null)
		{
			this["needskillpoint"].Set(stSkillTree.skillpoint + "个技能点");
			
			// Root talents with pre_id 0 need only enough skill points. Others also need the
			// prerequisite's record, and the label asks for it when that record is absent.
			if (stSkillTree.pre_id == 0)
			{
				this["unlockbtn"].Set(GameManager.MGameData.MPlayerInfo.skillpoint >= stSkillTree.skillpoint);
				this["unlockbtnlabel"].Set("解锁");
				this["bg1"].Set(GameManager.MGameData.MPlayerInfo.skillpoint >= stSkillTree.skillpoint ? ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg1) : ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg1));
				this["bg2"].Set(GameManager.MGameData.MPlayerInfo.skillpoint >= stSkillTree.skillpoint ? ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg2) : ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg2));
				this["bg3"].Set(GameManager.MGameData.MPlayerInfo.skillpoint >= stSkillTree.skillpoint ? ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg3) : ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg3));
			}
			else
			{
				DySkillTree dySkillTreePre = DBManager.ShareInstance.MDySkillTreeDB.GetDySkillTreeByStID(stSkillTree.pre_id);
				this["unlockbtn"].Set(dySkillTreePre != null && GameManager.MGameData.MPlayerInfo.skillpoint >= stSkillTree.skillpoint);
				this["unlockbtnlabel"].Set(dySkillTreePre != null ? "解锁" : "需要解锁上层天赋");
				this["bg1"].Set(dySkillTreePre != null && GameManager.MGameData.MPlayerInfo.skillpoint >= stSkillTree.skillpoint ? ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg1) : ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg1));
				this["bg2"].Set(dySkillTreePre != null && GameManager.MGameData.MPlayerInfo.skillpoint >= stSkillTree.skillpoint ? ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg2) : ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg2));
				this["bg3"].Set(dySkillTreePre != null && GameManager.MGameData.MPlayerInfo.skillpoint >= stSkillTree.skillpoint ? ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg3) : ButtonBgColor.GetColor(ButtonBgColor.ColorType.Grey, ButtonBgColor.BgPos.bg3));
			}
		}
	}
	
	public void Unlock()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		
		// Must only be reached through the button that SelectSkillTree enables, since cost and
		// prerequisite are checked there.
		DySkillTree dySkillTree = new DySkillTree();
		dySkillTree.st_id = curStSkillTree.id;
		MonoSingleton<DBManager>.ShareInstance.MDySkillTreeDB.Insert(dySkillTree);
		
		GameManager.MGameData.MPlayerInfo.skillpoint -= curStSkillTree.skillpoint;
		MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);

		GameManager.MGameData.UpdateSkillTree();
		
		UpdateUI();
		// Re-selecting the same node hides its unlock button, now that its record exists.
		SelectSkillTree(curStSkillTree, curSkillTreeCtrl);
		curSkillTreeCtrl.UpdateUI();
        MainGameTitleManager.ShareInstance.UpdateSkillTreeUIReminder();
        MainGameUIManager.ShareInstance.LeaderUIReminder();

		MonoSingleton<GameInput>.ShareInstance.UpdateSkillData();

		// Only the open sub-panel is refreshed, chosen by CurSubPanelIndex 1, 2 or 4.
		if (MainGameUIManager.ShareInstance.CurSubPanelIndex == 1) {
			LeaderUIManager.ShareInstance.UpdateDpsSelf();
		}
		else if (MainGameUIManager.ShareInstance.CurSubPanelIndex == 2) {
			HeroUIManager.ShareInstance.UpdateDpsSelf();
		}
		else if (MainGameUIManager.ShareInstance.CurSubPanelIndex == 4) {
			EquipmentUIManager.ShareInstance.UpdateSelf();
		}

		// At guide step 12, unlocking saves step 13 and shows the next guide step.
		if (GuideManager.ShareInstance.GuideIndex == 12)
		{
			GuideManager.ShareInstance.SaveGuideIndex(13);
			GuideManager.ShareInstance.GuideShowNext();
		}

        MainGameTitleManager.ShareInstance.UpdateSkillTreeUIReminder();


        //更新装备属性缓存
        if (curStSkillTree.id == 30) {
            MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.UpdateTempValueTwo();
        }
    }

	public void Reset()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		
		int totalSkillpoint = 0;

		// Refunds each cached talent's static cost, so talents costing 1 and 3 return 4 points.
		if (dySkillTrees != null && dySkillTrees.Count > 0) {
			foreach (DySkillTree dyst in dySkillTrees)
			{
				MonoSingleton<DBManager>.ShareInstance.MDySkillTreeDB.DeleteByID(dyst.id);
				totalSkillpoint += MonoSingleton<DBManager>.ShareInstance.MStSkillTreeDB.GetObjectByID(dyst.st_id).skillpoint;
			}
		}
		
		GameManager.MGameData.MPlayerInfo.skillpoint += totalSkillpoint;
		MonoSingleton<GameListener>.ShareInstance.SubDiamond(100);
		MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
		GameManager.MGameData.UpdateSkillTree();
		// Rebuilt from the gear, so talent 30's factor on it goes with the talent.
		MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.UpdateTempValue();
		MonoSingleton<GameInput>.ShareInstance.UpdateSkillData();
		MainGameTitleManager.ShareInstance.UpdateSkillTreeUIReminder();

		// UpdateUI reloads dySkillTrees after the deletes, and the reset button is re-evaluated
		// from that list.
		UpdateUI();
		SelectSkillTree(curStSkillTree, curSkillTreeCtrl);
		
		// Every node repaints, since any of them may have been unlocked.
		foreach (SkillTreeCtrl stc in stSkillTreeCtrls)
		{
			stc.UpdateUI();
		}
	}
	
	public void ClickClose()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_SkillTreeUIPanel);
	}
}

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Daily task panel. Each finished task earns its points; every 20 points unlock the next of the
/// dy_dailytaskreward slots, each claimed once a day. Slots 3 and 4 are four-hour buffs that
/// MainGameUIManager.DailyTaskBuffTimer runs; MainGameUIManager also does the daily reset.
/// </summary>
public class DailyTaskUIManager : BaseUI
{
	private static DailyTaskUIManager _instance;

	public static bool dailyTaskBuff3 = false;
	public static bool dailyTaskBuff4 = false;

	// Diamonds for slots 1 and 2; nothing in the game gives these amounts, so they are plain.
	private static readonly int[] rewardDiamonds = { 20, 50 };

	private int point;

	/// <summary>
	/// Adds to a task's progress. A finished task is left as it is until the daily reset.
	/// </summary>
	public static void UpdateDailyTaskState(int id, int add)
	{
		StDailyTask stDailyTask = MonoSingleton<DBManager>.ShareInstance.MStDailyTaskDB.GetObjectByID(id);
		DyDailyTask dyDailyTask = MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskDB.GetObjectByID(id);
		if (dyDailyTask.progress >= stDailyTask.progress) {
			return;
		}
		dyDailyTask.progress += add;
		MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskDB.Update(dyDailyTask);
		if (dyDailyTask.progress >= stDailyTask.progress) {
			bool flag;
			MainGameUIManager.ShareInstance.DailyTaskUIReminder(out flag);
		}
		if (_instance != null) {
			_instance.UpdateUI();
		}
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		_instance = this;
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		UpdateUI();
		UIState = UIDefine.UI_State_Enum.E_Ready;
	}

	protected override void OnRelease()
	{
		base.OnRelease();
		_instance = null;
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
	}

	private void UpdateUI()
	{
		GameObject grid = this["taskgrid"].target.gameObject;
		while (grid.transform.childCount > 0) {
			GameObject.DestroyImmediate(grid.transform.GetChild(0).gameObject);
		}
		point = 0;
		List<StDailyTask> stdt = MonoSingleton<DBManager>.ShareInstance.MStDailyTaskDB.GetObjects();
		foreach (StDailyTask st in stdt) {
			point += DailyTaskCtrl.ShowDailyTask(grid, st, MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskDB.GetObjectByID(st.id));
		}
		grid.GetComponent<UIGrid>().Reposition();
		this["point"].Set(point.ToString());

		List<DyDailyTaskReward> dydtr = MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskRewardDB.GetObjects();
		foreach (DyDailyTaskReward r in dydtr) {
			this["reward" + r.id].Set(!r.gained && point >= r.id * 20);
			this["gained" + r.id].target.gameObject.SetActive(r.gained);
		}
	}

	/// <summary>
	/// Claims a reward slot once it is unlocked. The slot's button is named by its id, "1".."4".
	/// </summary>
	public void GetReward(GameObject slot)
	{
		int id = int.Parse(slot.name);
		DyDailyTaskReward r = MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskRewardDB.GetObjectByID(id);
		if (r.gained || point < id * 20) {
			return;
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		r.gained = true;
		if (id == 3 || id == 4) {
			r.gaintime = DateTime.Now.ToString();
		}
		MonoSingleton<DBManager>.ShareInstance.MDyDailyTaskRewardDB.Update(r);
		if (id == 3 || id == 4) {
			MainGameUIManager.ShareInstance.StartCoroutine(MainGameUIManager.ShareInstance.DailyTaskBuffTimer(id));
			MonoSingleton<GameInput>.ShareInstance.UpdateSkillData();
		} else {
			MonoSingleton<GameListener>.ShareInstance.AddDiamond(rewardDiamonds[id - 1]);
			MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
		}
		UpdateUI();
		bool flag;
		MainGameUIManager.ShareInstance.DailyTaskUIReminder(out flag);
	}

	public void ClickClose()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_DailyTask);
		if (GuideManager.ShareInstance.GuideIndex == 8) {
			GuideManager.ShareInstance.GuideNineEnd();
			GuideManager.ShareInstance.SaveGuideIndex(9);
		}
	}
}

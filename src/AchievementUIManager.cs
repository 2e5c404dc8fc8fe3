using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Achievement panel: one row per st_achievement. Progress is kept in dy_achievement, level counts
/// the stages whose reward has been claimed.
/// </summary>
public class AchievementUIManager : BaseUI
{
	private static AchievementUIManager _instance;
	public static AchievementUIManager ShareInstance {
		get { return _instance; }
	}

	public List<AchievementCtrl> _achievementCtrls = new List<AchievementCtrl>();

	/// <summary>
	/// Adds to an achievement's progress and shows the banner when this crosses the current stage's
	/// target. Achievement 4 is the heroes' total dps, sent whole each time it is recomputed, so it
	/// keeps the highest value instead of adding up.
	/// </summary>
	public static void UpdateAchievementState(int id, BigInteger value)
	{
		StAchievement stAchievement = MonoSingleton<DBManager>.ShareInstance.MStAchievementDB.GetObjectByID(id);
		DyAchievement dyAchievement = MonoSingleton<DBManager>.ShareInstance.MDyAchievementDB.GetObjectByID(id);
		string[] targets = stAchievement.target.Split(',');
		if (dyAchievement.level == targets.Length) {
			return;
		}
		BigInteger target = new BigInteger(targets[dyAchievement.level], 10);
		bool reached = dyAchievement.progress >= target;
		if (id == 4) {
			if (value <= dyAchievement.progress) {
				return;
			}
			dyAchievement.progress = value;
		} else {
			dyAchievement.progress += value;
		}
		MonoSingleton<DBManager>.ShareInstance.MDyAchievementDB.Update(dyAchievement);

		if (!reached && dyAchievement.progress >= target) {
			MainGameTitleManager.ShareInstance.ShowAchievementScroll(stAchievement, dyAchievement);
			MainGameTitleManager.ShareInstance.UpdateAchievementUIReminder();
		}
		if (_instance != null) {
			_instance._achievementCtrls.Find(c => c.stAchievement.id == id).UpdateUI();
		}
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		_instance = this;
		// The rows are made here, so they exist as soon as UIManager has opened the panel (the
		// achievement guide step reaches into them straight away).
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		ShowAchievementList();
		UIState = UIDefine.UI_State_Enum.E_Ready;
	}

	protected override void OnRelease()
	{
		base.OnRelease();
		_instance = null;
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
	}

	private void ShowAchievementList()
	{
		List<StAchievement> staList = MonoSingleton<DBManager>.ShareInstance.MStAchievementDB.GetObjects();
		foreach (StAchievement st in staList) {
			_achievementCtrls.Add(AchievementCtrl.ShowAchievement(this["achievementgrid"].target.gameObject, st));
		}
		this["achievementgrid"].target.GetComponent<UIGrid>().Reposition();
	}

	public void ClickClose()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_AchievementUIPanel);
		// Step 8 (daily tasks) starts once the guided reward is claimed and this panel is gone.
		if (GuideManager.ShareInstance.GuideIndex == 8) {
			GuideManager.ShareInstance.GuideNine();
		}
	}
}

using UnityEngine;

/// <summary>
/// One achievement row: the current stage's target and reward, and the claim button (child
/// "btn_reward", which the achievement guide step clones).
/// </summary>
public class AchievementCtrl : BaseUI
{
	public StAchievement stAchievement;

	public static AchievementCtrl ShowAchievement(GameObject parent, StAchievement _stAchievement)
	{
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/AchievementCtrl"));
		AchievementCtrl ctrl = go.GetComponent<AchievementCtrl>();
		ctrl.gameObject.name = "AchievementCtrl";
		ctrl.stAchievement = _stAchievement;
		ctrl.UIState = UIDefine.UI_State_Enum.E_Ready;
		ctrl.UpdateUI();
		return ctrl;
	}

	/// <summary>
	/// Reads the row again, because UpdateAchievementState saves progress through its own copy.
	/// target and reward hold one value per stage; a level equal to their count means all done.
	/// </summary>
	public void UpdateUI()
	{
		DyAchievement dyAchievement = MonoSingleton<DBManager>.ShareInstance.MDyAchievementDB.GetObjectByID(stAchievement.id);
		string[] targets = stAchievement.target.Split(',');
		string[] rewards = stAchievement.reward.Split(',');
		bool done = dyAchievement.level == targets.Length;
		int stage = done ? targets.Length - 1 : dyAchievement.level;
		BigInteger target = new BigInteger(targets[stage], 10);

		this["icon"].Set("achievement_" + stAchievement.id);
		this["desc"].Set(stAchievement.desc);
		this["progress"].Set((done || dyAchievement.progress >= target ? target : dyAchievement.progress) + "/" + target);
		this["reward"].Set(rewards[stage]);
		this["btn_reward"].Set(!done && dyAchievement.progress >= target);
		this["done"].target.gameObject.SetActive(done);
	}

	/// <summary>
	/// Claims the current stage's diamonds once its target is reached and moves to the next stage.
	/// </summary>
	public void GetReward()
	{
		DyAchievement dyAchievement = MonoSingleton<DBManager>.ShareInstance.MDyAchievementDB.GetObjectByID(stAchievement.id);
		string[] targets = stAchievement.target.Split(',');
		if (dyAchievement.level == targets.Length || dyAchievement.progress < new BigInteger(targets[dyAchievement.level], 10)) {
			return;
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		MonoSingleton<GameListener>.ShareInstance.AddDiamond(int.Parse(stAchievement.reward.Split(',')[dyAchievement.level]));
		dyAchievement.level++;
		MonoSingleton<DBManager>.ShareInstance.MDyAchievementDB.Update(dyAchievement);
		MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
		UpdateUI();
		MainGameTitleManager.ShareInstance.UpdateAchievementUIReminder();

		if (GuideManager.ShareInstance.GuideIndex == 7) {
			GuideManager.ShareInstance.GuideEightEnd();
			GuideManager.ShareInstance.SaveGuideIndex(8);
		}
	}
}

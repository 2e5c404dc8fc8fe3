/*
 * Plays progress screens on a save made for each test in its own temp directory by
 * MainGamePastTheTutorial. Click and Open each run one engine frame after their action, and Click
 * also fails on any exception the engine caught. Progress is set straight through the static
 * UpdateAchievementState and UpdateDailyTaskState calls, then the panels are opened and clicked,
 * and the live PlayerInfo is compared with the saved rows.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Achievements, daily tasks, the hero lineup and the card draw, played through their screens in the
/// main scene on a fresh save.
/// </summary>
[Collection("game data")]
public class ProgressTests : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));

	public ProgressTests()
	{
		// Every test starts from a new main game past the tutorial, saved in its own directory.
		TestGame.MainGamePastTheTutorial(dir);
	}

	public void Dispose()
	{
		TestGame.UseDataDir(null);
		Directory.Delete(dir, true);
	}

	static DBManager Db => DBManager.ShareInstance;
	static PlayerInfo Player => GameManager.MGameData.MPlayerInfo;

	/// <summary>
	/// The path is looked up under root, so it is relative to the opened panel. Transform.Find
	/// returns null for a path that is not there, and the .gameObject call then throws.
	/// </summary>
	static void Click(GameObject root, string path)
	{
		UICamera.Click(root.transform.Find(path).gameObject);
		EngineHost.Frame();
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// After OpenUI and one frame, the panel's object is looked up by its UI type.
	/// </summary>
	static GameObject Open(UIDefine.UI_Type_Enum type)
	{
		Singleton<UIManager>.ShareInstance.OpenUI(type, false);
		EngineHost.Frame();
		return Singleton<UIManager>.ShareInstance.GetGameObjectByUIType(type);
	}

	[Fact]
	public void AnAchievementStageIsClaimedOnceItsTargetIsReached()
	{
		// Progress 9 is below the first stage's target, so the claim below pays nothing and keeps
		// the level at 0.
		AchievementUIManager.UpdateAchievementState(1, 9);
		GameObject row = Open(UIDefine.UI_Type_Enum.E_AchievementUIPanel).GetComponent<AchievementUIManager>()._achievementCtrls[0].gameObject;
		int diamond = Player.diamond;
		Click(row, "btn_reward");
		Assert.Equal((diamond, 0), (Player.diamond, Db.MDyAchievementDB.GetObjectByID(1).level));

		// One more brings the progress to the target. Of the next two clicks, only one pays: 10
		// diamonds, and the level rises to 1.
		AchievementUIManager.UpdateAchievementState(1, 1);
		Click(row, "btn_reward");
		Click(row, "btn_reward");
		Assert.Equal((diamond + 10, 1), (Player.diamond, Db.MDyAchievementDB.GetObjectByID(1).level));
		// The saved player row holds the same diamonds as the live one.
		Assert.Equal(diamond + 10, Db.MPlayerInfoDB.GetFirst().diamond);
	}

	[Fact]
	public void HeroDpsAchievementKeepsTheHighestValue()
	{
		// For achievement 4 the lower value does not replace the higher one, unlike achievement 1,
		// whose calls add up.
		AchievementUIManager.UpdateAchievementState(4, 50);
		AchievementUIManager.UpdateAchievementState(4, 30);
		Assert.Equal("50", Db.MDyAchievementDB.GetObjectByID(4).progress.ToString());
	}

	[Fact]
	public void DailyTaskRewardsAreClaimedOnceAndResetOnANewDay()
	{
		for (int id = 1; id <= 4; id++)
			DailyTaskUIManager.UpdateDailyTaskState(id, 5);
		// Task 1 is already at 5 and one more leaves it at 5.
		DailyTaskUIManager.UpdateDailyTaskState(1, 1);
		Assert.Equal(5, Db.MDyDailyTaskDB.GetObjectByID(1).progress);
		GameObject panel = Open(UIDefine.UI_Type_Enum.E_DailyTask);
		int diamond = Player.diamond;
		// The three clicks together pay 20 diamonds; reward 1 ends claimed and reward 2 does not.
		Click(panel, "rewards/1");
		Click(panel, "rewards/1");
		Click(panel, "rewards/2");
		Assert.Equal(diamond + 20, Player.diamond);
		Assert.True(Db.MDyDailyTaskRewardDB.GetObjectByID(1).gained);
		Assert.False(Db.MDyDailyTaskRewardDB.GetObjectByID(2).gained);

		// Setting day to yesterday's day of the year and running one frame resets task progress
		// and reward claims.
		Player.day = DateTime.Now.AddDays(-1).DayOfYear;
		EngineHost.Frame();
		Assert.Equal(0, Db.MDyDailyTaskDB.GetObjectByID(1).progress);
		Assert.False(Db.MDyDailyTaskRewardDB.GetObjectByID(1).gained);
	}

	[Fact]
	public void AHeroIsAddedToAndRemovedFromTheLineup()
	{
		// Only hero 2 is newly owned, so clicking hero 3's card leaves the lineup alone. Clicking
		// hero 2's card twice leaves "1,2", with neither a repeat nor a removal.
		GameManager.MGameData.UpdateFarmerCreate(2, 1);
		GameObject panel = HeroConfigureUIManager.ShowHeroConfigureUI();
		GameObject cards = panel.transform.Find("scroll/herocardgrid").gameObject;
		Click(cards, "3/card");
		Click(cards, "2/card");
		Click(cards, "2/card");
		Assert.Equal("1,2", Player.heroconfig);
		// Clicking the first slot takes hero 1 out, and the saved lineup becomes "2".
		Click(panel, "heropoint/1");
		Assert.Equal("2", Db.MPlayerInfoDB.GetFirst().heroconfig);
		// Closing the panel rebuilds both the hero list and the heroes on the field to match the
		// lineup.
		Click(panel, "btn_close");
		Assert.Equal(new[] { 2 }, HeroUIManager.ShareInstance.heroList.Select(h => h.stFarmer.id));
		Assert.Equal(new[] { (Farmer_Type)2 }, GameManager.ShareInstance.MPlyerPoint.GetComponentsInChildren<BaseHeroCtrl>().Select(h => h.MCurrent_Farmer_Type));
	}

	[Fact]
	public void AFreeDrawWaitsAnHourAndAPaidDrawTakesDiamonds()
	{
		// Copies are summed over every hero, so whichever hero is drawn counts.
		Func<int> copies = () => Db.MDyFarmerDB.GetObjects().Sum(f => f.count);
		int before = copies();
		GameObject popup = DrawHeroCardPopup.ShowDrawHeroCardPopup();
		// The second free click comes within the hour, so only one copy is added.
		Click(popup, "free");
		Click(popup, "free");
		Assert.Equal(before + 1, copies());

		// Diamonds are set to 100 while coins stay as they are; one paid draw uses them all and
		// the second is refused.
		GameManager.MGameData.UpdateCoinOrDiamond(-1, 100);
		EngineHost.Frames(40);
		Click(popup, "buy");
		EngineHost.Frames(40);
		Click(popup, "buy");
		Assert.Equal((before + 2, 0), (copies(), Player.diamond));
		Assert.Equal(0, Db.MPlayerInfoDB.GetFirst().diamond);
	}
}

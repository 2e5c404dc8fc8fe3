/*
 * Drives the bottom bar's tabs in the main scene through UICamera clicks, one engine frame after
 * each, on a save that TestGame.MainGamePastTheTutorial sets up in a new temp folder for each
 * test. Assertions read the game's tables through DBManager and the player through GameManager, so
 * they check what was saved and not only what is shown. Dispose resets the data folder before
 * deleting it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The Leader, Cans, Equipment and Artifacts tabs of the bottom bar, played through their buttons in the main
/// scene on a fresh save past the tutorial.
/// </summary>
[Collection("game data")]
public class TabsTests : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));

	public TabsTests()
	{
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
	/// Every click advances one frame and fails the test on any engine exception it raised.
	/// </summary>
	static void Click(GameObject go)
	{
		UICamera.Click(go);
		EngineHost.Frame();
		Assert.Empty(EngineHost.Exceptions);
	}

	static void Click(Component root, string path) => Click(root.transform.Find(path).gameObject);

	/// <summary>
	/// Tabs are opened by index string: 1 leaders, 3 cans, 4 equipment, 5 artifacts, as the tests
	/// below use them.
	/// </summary>
	static void ShowTab(string index)
	{
		MainGameUIManager.ShareInstance.ShowMiniSubPanel(index);
		EngineHost.Frame();
	}

	[Fact]
	public void TheLeaderLevelsUpForCoins()
	{
		// A million coins make the first level-up affordable; level 2 must spend some of them and
		// show in the leader's label.
		GameManager.MGameData.UpdateCoinOrDiamond(new BigInteger("1000000", 10), -1);
		LeaderCtrl leader = LeaderUIManager.ShareInstance.leaderList[0];
		Click(leader, "btn");
		Assert.Equal(2, Db.MDyLeaderSkillDB.GetObjectByID(1).level);
		Assert.True(Player.coin < new BigInteger("1000000", 10));
		Assert.Equal("2", leader.transform.Find("1/leaderlv").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ANewPlayerChoosesAnAvatarInTheLeaderInfoAndTheFirstFightStarts()
	{
		TestGame.UseDataDir(dir);
		// Guide index 0 restarts the first-player guide, and the restarted scene opens on
		// LeaderInfo.
		PlayerPrefs.SetInt(Tags.TagGuide, 0);
		EngineHost.Start("MainGame");
		EngineHost.Frames(3);
		GameObject info = GameObject.Find("LeaderInfo");
		Click(info.transform, "head");
		// The last head is hero 10's fifth skill.
		Click(GameObject.Find("SelectHeadPopup/scroll/headgrid").transform.GetChild(185).gameObject);
		Assert.Equal("skill_10_5", info.transform.Find("head").GetComponent<UISprite>().spriteName);
		// Child 4 is then chosen: after closing, the saved head is achievement_5, and closing the
		// info moves the guide to step 1.
		Click(GameObject.Find("SelectHeadPopup/scroll/headgrid").transform.GetChild(4).gameObject);
		Click(GameObject.Find("SelectHeadPopup/close"));
		Click(info.transform, "close");
		Assert.Equal("achievement_5", Db.MPlayerInfoDB.GetFirst().head);
		Assert.Equal(1, GuideManager.ShareInstance.GuideIndex);
	}

	[Fact]
	public void ALeaderSkillRunsForItsTimeThenCoolsDown()
	{
		// Skill 2 is set to level 1 by hand and its control refreshed, so it can be used without
		// buying it.
		DyLeaderSkill learned = Db.MDyLeaderSkillDB.GetObjectByID(2);
		learned.level = 1;
		Db.MDyLeaderSkillDB.Update(learned);
		MainGameUIManager.ShareInstance.UpdateLeaderSkillCtrl(2, learned);
		LeaderSkillCtrl skill = MainGameUIManager.ShareInstance.leaderSkillList[2];
		BuffData buffs = MonoSingleton<BoardData>.ShareInstance.buffs;

		Click(skill.gameObject);
		// typeSelf 1 with the auto jump attack buff on means running, and a use time is saved at
		// once.
		Assert.Equal((1, true), (skill.typeSelf, buffs.AutoJumpAttackFont));
		Assert.False(string.IsNullOrEmpty(Db.MDyLeaderSkillDB.GetObjectByID(2).usetime));
		// Each tenth frame it hits with the tap damage, doubled by the learned all-up talent (10).
		Db.MDySkillTreeDB.Insert(new DySkillTree { st_id = 10 });
		GameManager.MGameData.UpdateSkillTree();
		Zombie zombie = MonoSingleton<BoardData>.ShareInstance.Zombies[0];
		zombie.curHp = new BigInteger("1000000000", 10);
		EngineHost.Frames(10);
		// The tap value is read as an integer string so it can be compared as a BigInteger.
		BigInteger tap = new BigInteger(MonoSingleton<GameInput>.ShareInstance._tempClickValue.ToIntString(), 10);
		Assert.True(zombie.curHp <= new BigInteger("1000000000", 10) - tap * 2);
		EngineHost.Frames(30 * 31);
		// After 930 frames the skill is cooling down: typeSelf 2 with the buff off, and a click
		// keeps it at 2.
		Assert.Equal((2, false), (skill.typeSelf, buffs.AutoJumpAttackFont));
		Click(skill.gameObject);
		Assert.Equal(2, skill.typeSelf);

		// A later start reads the state from the saved use time: 30 s running, then 1200 s cooling down.
		learned.usetime = DateTime.Now.AddSeconds(-10).ToString();
		// Setting dyLeaderSkill recomputes the state from usetime: 10 s ago is inside the 30 s
		// run, and 1300 s ago is past 30 + 1200 = 1230 s, so the skill is ready again (0).
		skill.dyLeaderSkill = learned;
		Assert.Equal((1, true), (skill.typeSelf, buffs.AutoJumpAttackFont));
		learned.usetime = DateTime.Now.AddSeconds(-1300).ToString();
		skill.dyLeaderSkill = learned;
		Assert.Equal((0, false), (skill.typeSelf, buffs.AutoJumpAttackFont));
	}

	[Fact]
	public void ACanIsMadeFromItsMaterialsAndEaten()
	{
		// One each of materials 1 to 3 makes one can, and making it uses them all up.
		for (int i = 1; i <= 3; i++) Db.MDyMaterialDB.Insert(new DyMaterial { st_id = i, num = 1 });
		ShowTab("3");
		Click(CanUIManager.ShareInstance, "root/scroll/bar/btn_make");
		GameObject maker = GameObject.Find("CanMakerPopup");
		Click(maker.transform.Find("InfoPanel/canmaker/scroll/cans/CanMaker/btn_make").gameObject);
		DyCan can = Assert.Single(Db.MDyCanDB.GetObjects());
		// The can made may be any kind from 2 to 5.
		Assert.InRange(can.st_id, 2, 5);
		Assert.Equal(1, can.num);
		Assert.All(Db.MDyMaterialDB.GetObjects(), m => Assert.Equal(0, m.num));
		// Without materials a second make gives nothing.
		Click(maker.transform.Find("InfoPanel/canmaker/scroll/cans/CanMaker/btn_make").gameObject);
		Assert.Equal(1, Db.MDyCanDB.GetDyCanByStID(can.st_id).num);
		Click(maker.transform, "InfoPanel/btn_close");

		Click(Assert.Single(CanUIManager.ShareInstance.canList).gameObject);
		Click(GameObject.Find("CanUsePopup/btn"));
		// Eating the last can empties the table, which then returns null rather than an empty
		// list.
		Assert.Null(Db.MDyCanDB.GetObjects());
		Assert.Empty(CanUIManager.ShareInstance.canList);
		// The active buff is stored under type 0 with the can's kind, shown by a sprite named
		// canned plus that kind and a time label.
		Assert.Equal(can.st_id, Db.MDyCanBuffDB.GetDyCanBuffByType(0).st_id);
		Assert.Equal("canned" + can.st_id, GameObject.Find("CanBuff/icon").GetComponent<UISprite>().spriteName);
		Assert.Matches("^[0-9:]+$", GameObject.Find("CanBuff/time").GetComponent<UILabel>().text);

		// The buff ends when its time is up (game time run fast here).
		Time.timeScale = 100;
		// With timeScale 100 each frame moves game time 100 times as far, so the buff can end
		// within 3000 frames; the scale is restored before the assertions.
		for (int i = 0; i < 3000 && GameObject.Find("CanBuff") != null; i++) EngineHost.Frame();
		Time.timeScale = 1;
		Assert.Null(GameObject.Find("CanBuff"));
		Assert.Null(Db.MDyCanBuffDB.GetDyCanBuffByType(0));

		// A can of all damage (type 8) raises the tap damage.
		GameInput input = MonoSingleton<GameInput>.ShareInstance;
		// Refreshed first, so tap is the value before the can is eaten.
		input.UpdateSkillData();
		BigNumber tap = input._tempClickValue;
		Db.MDyCanDB.Insert(new DyCan { st_id = 37, level = 1, num = 1 });
		CanUIManager.ShareInstance.UpdateCans();
		Click(Assert.Single(CanUIManager.ShareInstance.canList).gameObject);
		Click(GameObject.Find("CanUsePopup/btn"));
		Assert.True(input._tempClickValue.CompareTo(tap) > 0);
	}

	[Fact]
	public void AnEquipmentPieceIsEnhancedWithItsCopiesAndWorn()
	{
		// Three copies at level 1; the first button's parent row holds its upgrade button.
		Db.MDyEquipmentDB.Insert(new DyEquipment { st_id = 1, level = 1, count = 3, isequiped = false });
		ShowTab("4");
		GameObject row = EquipmentUIManager.ShareInstance.GetBtnOne().transform.parent.gameObject;
		Click(row.transform.Find("btn_upgrade").gameObject);
		GameObject popup = GameObject.Find("EquipmentUpgradePopup");
		Click(popup.transform.Find("upgradebtn").gameObject);
		EngineHost.Frames(40);
		DyEquipment piece = Db.MDyEquipmentDB.GetDyEquipmentByStID(1);
		// Level 1 always succeeds and costs one spare copy.
		Assert.Equal((2, 2), (piece.level, piece.count));
		Click(popup.transform, "upgradebtn");
		// Clicking upgrade again here leaves no upgrade popup open.
		Assert.Null(GameObject.Find("EquipmentUpgradePopup"));

		// At a high level the roll mostly fails: a failure drops a level, still costs the copies and offers the restore.
		piece.level = 200;
		// Enough copies for many tries; the loop retries up to 20 times until a failure drops the
		// level below 200.
		piece.count = 10000;
		Db.MDyEquipmentDB.Update(piece);
		EquipmentUIManager.ShareInstance.UpdateSelf();
		for (int i = 0; i < 20 && Db.MDyEquipmentDB.GetDyEquipmentByStID(1).level >= 200; i++)
		{
			Click(EquipmentUIManager.ShareInstance.GetBtnOne().transform.parent.Find("btn_upgrade").gameObject);
			Click(GameObject.Find("EquipmentUpgradePopup/upgradebtn"));
			EngineHost.Frames(40);
		}
		piece = Db.MDyEquipmentDB.GetDyEquipmentByStID(1);
		Assert.Equal(199, piece.level);
		// Exactly one level is lost, and more than 199 copies are gone.
		Assert.True(piece.count < 10000 - 199);
		Click(GameObject.Find("EquipmentUpgradePopup/upgradebtn"));
		// Upgrading after the drop opens EquipmentUpgradeFailedPopup.
		Assert.NotNull(GameObject.Find("EquipmentUpgradeFailedPopup"));

		// Clicking the row's first button wears the piece and sets the player's current weapon id
		// to 1.
		Click(EquipmentUIManager.ShareInstance.GetBtnOne());
		Assert.True(Db.MDyEquipmentDB.GetDyEquipmentByStID(1).isequiped);
		Assert.Equal(1, Db.MPlayerInfoDB.GetFirst().curweaponid);
	}

	[Fact]
	public void ArtifactPointsFindAnArtifactAndRaiseItsLevel()
	{
		MonoSingleton<GameListener>.ShareInstance.AddArtifact(4);
		ShowTab("5");
		ArtifactUIManager artifacts = ArtifactUIManager.ShareInstance;
		Click(artifacts, "btn_find");
		DyArtifact artifact = Assert.Single(Db.MDyArtifactDB.GetObjects());
		// Four points were added: the find costs 1 and leaves 3, and the next find costs 2.
		Assert.Equal((1, 3, 2), (artifact.level, Player.artifact, artifacts.findArtifactPrice));

		// Upgrades from level 1 to 2 and from 2 to 3 cost 1 and 2 points, using the last 3.
		Click(artifacts, "panel/grid/Artifact/btn_upgrade");
		Click(artifacts, "panel/grid/Artifact/btn_upgrade");
		Assert.Equal((3, 0), (Db.MDyArtifactDB.GetObjectByID(artifact.id).level, Db.MPlayerInfoDB.GetFirst().artifact));
		// Level 3 costs 4 points: refused.
		Click(artifacts, "panel/grid/Artifact/btn_upgrade");
		Assert.Equal(3, Db.MDyArtifactDB.GetObjectByID(artifact.id).level);
	}

	[Fact]
	public void ARebirthFromGateEightyGivesArtifactPointsAndStartsAgainAtGateOne()
	{
		// Gate 85 is past 80; leader 7's icon opens the prestige info.
		Player.gateLevel = 85;
		Db.MPlayerInfoDB.Update(Player);
		int artifact = Player.artifact;
		ShowTab("1");
		Click(LeaderUIManager.ShareInstance.leaderList[7], "icon");
		Click(GameObject.Find("LeaderPrestigeInfo/btn_prestige"));
		// Frames until the gate is back at 1, then 200 more before the save must show gate 1 and 8
		// more artifact points.
		for (int i = 0; i < 600 && Player.gateLevel != 1; i++) EngineHost.Frame();
		EngineHost.Frames(200);
		Assert.Empty(EngineHost.Exceptions);
		PlayerInfo saved = Db.MPlayerInfoDB.GetFirst();
		Assert.Equal((1, artifact + 8), (saved.gateLevel, saved.artifact));
		Assert.Equal("MainGame", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}

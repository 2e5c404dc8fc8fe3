/*
 * Drives the whole game through TestPlayer's text commands ("tap x y", "frames n", "click path",
 * "quit") and checks the scene, the live PlayerInfo and the saved rows. Each test starts a new
 * player and often jumps ahead through GameData or GameLogin3D calls. It then taps, or waits frame
 * by frame, until a condition holds. The ServerTests.StandIn fixture is shared by every test in
 * the class. The "game data" collection keeps these tests apart from the other classes that use
 * the same singletons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The main game's play through play's commands: taps, heroes, gates, bosses, coins and drops.
/// </summary>
[Collection("game data")]
public class PlayTests : IClassFixture<ServerTests.StandIn>, IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets a new TestPlayer, which Dispose
	/// releases.
	/// </summary>
	readonly TestPlayer player = new TestPlayer();

	public void Dispose() => player.Dispose();

	/// <summary>
	/// These properties are read again on every use, so they give the current objects even after
	/// StartAgain.
	/// </summary>
	static BoardData Board => MonoSingleton<BoardData>.ShareInstance;
	static PlayerInfo Info => GameManager.MGameData.MPlayerInfo;
	/// <summary>
	/// The hit points shown in the title bar, compared as text with BoardData._curHp.
	/// </summary>
	static string Hp => TestPlayer.Label("MainGameTitle/hp/label");

	/// <summary>The sprite names of the damage and coin numbers on screen.</summary>
	static string[] Fonts => GameObject.Find("UI Root/FontRoot").GetComponentsInChildren<UISprite>().Select(s => s.spriteName).ToArray();

	/// <summary>Taps the play area until done (at most 300 taps).</summary>
	void TapUntil(Func<bool> done)
	{
		// Each tap lands at (540, 1200), inside the play area, and is followed by two frames. The
		// 300-tap cap keeps a condition that never comes true from hanging the test; the checks
		// after the loop fail it instead, as they do for any exception the engine caught.
		for (int i = 0; i < 300 && !done(); i++) player.Run("tap 540 1200", "frames 2");
		Assert.Empty(EngineHost.Exceptions);
		Assert.True(done());
	}

	[Fact]
	public void ATapHurtsTheZombieAndItsCoinsGoIntoTheTotalThatTheNextSaveKeeps()
	{
		player.NewPlayerIntoMainGame();
		// The LeaderInfo popup is closed first, then one tap must bring the zombie's hit points to
		// 39 or less. The label must show that same value, and a nor_1 sprite must be among the
		// numbers on screen.
		player.Run("click LeaderInfo/close", "frames 1", "tap 540 1200", "frames 2");
		Assert.True(Board._curHp <= 39);
		Assert.Equal(Board._curHp.ToString(), Hp);
		Assert.Contains("nor_1", Fonts);
		// A tap on the bars above or below the play area is no hit.
		player.Run("frames 20", "tap 540 300", "frames 2");
		Assert.Null(GameObject.Find("UI Root/EffectRoot/TapEffect1(Clone)"));

		// Once the first zombie is gone, the wave counter reads 1/10 and a 3D coin is dropped.
		TapUntil(() => Board.Zombies.Count == 0);
		Assert.Equal("1/10", TestPlayer.Label("MainGameTitle/right/wave/label"));
		Assert.NotNull(GameObject.Find("GameRoot/EffectRoot3D/Coin3D(Clone)"));
		// Coins arrive over several frames, so the test waits for the total to pass 1000. The gold
		// label is "coinspace" followed by the coin's short form; ".0" is appended so the
		// BigInteger text parses as a BigNumber.
		player.Until(() => Info.coin > 1000);
		Assert.Equal("coinspace" + new BigNumber(Info.coin + ".0").ToHeString(), TestPlayer.Label("MainGameTitle/gold"));
		BigInteger total = Info.coin;
		// quit must save the coin total from memory, so the saved row matches it digit for digit.
		player.Run("quit");
		Assert.Equal(total.ToString(), DBManager.ShareInstance.MPlayerInfoDB.GetFirst().coin.ToString());
	}

	[Fact]
	public void ACriticalTapShowsItsFont()
	{
		player.NewPlayerPastTheTutorial();
		GameManager.MGameData.UpdateFarmerLevel(1, 40); // hero 1 from level 40 gives taps a 10 % critical chance
		// Play moves to gate 100 before the taps.
		GameLogin3D.ShareInstance.DestoryGoToAnyGate(100);
		// Critical hits are random, so the test taps until a number sprite's name starts with
		// "cri_"; the null-conditional skips sprites with no name.
		TapUntil(() => Fonts.Any(f => f?.StartsWith("cri_") == true));
		Assert.NotNull(GameObject.Find("UI Root/FontRoot").GetComponentsInChildren<UISprite>().FirstOrDefault(s => s.name == "CriObj(Clone)"));

		// The heroes' bonuses to taps hold after a restart.
		string critical = MonoSingleton<GameInput>.ShareInstance._tempCriticalLv.ToString();
		// _tempCriticalLv is captured as text before the restart and must have the same value
		// after it.
		player.StartAgain();
		Assert.Equal(critical, MonoSingleton<GameInput>.ShareInstance._tempCriticalLv.ToString());
	}

	[Fact]
	public void EachHeroInTheLineupShootsAndItsShotsKillTheZombie()
	{
		player.NewPlayerPastTheTutorial();
		// Auto attack is switched on, so the heroes' shots keep coming without taps.
		player.Run("click UI Root/MainGameUI/autoclick");
		GameLogin3D.ShareInstance.DestoryGoToAnyGate(100);
		// Heroes 2 and 3 drawn and put in the lineup; hero 2's level-up brings both onto the field.
		GameManager.MGameData.UpdateFarmerCreate(2, 1);
		GameManager.MGameData.UpdateFarmerCreate(3, 1);
		// Setting the lineup text alone places no hero; Board.Heros must hold heroes 1, 2 and 3
		// only after the level-up below.
		Info.heroconfig = "1,2,3";
		GameManager.MGameData.UpdateFarmerLevel(2, 10);
		// Order() sorts the ids, so the check ignores the order of heroes on the field.
		Assert.Equal(new[] { 1, 2, 3 }, Board.Heros.Select(h => (int)h.MCurrent_Farmer_Type).Order());
		Assert.Equal((10, 1), (GameLogin3D.ShareInstance.GetHeroLevel(2), GameLogin3D.ShareInstance.GetHeroLevel(3)));

		// Each frame's drop in _curHp is kept as text for 150 frames. Every hero's GetSkillDamage
		// must appear among those drops, so each hero must land at least one hit in a frame where
		// no other damage joins it.
		var hits = new HashSet<string>();
		for (int i = 0; i < 150; i++)
		{
			BigInteger hp = Board._curHp;
			player.Run("frames 1");
			hits.Add((hp - Board._curHp).ToString());
		}
		foreach (BaseHeroCtrl hero in Board.Heros) Assert.Contains(hero.GetSkillDamage().ToString(), hits);

		// Back on gate 1, the shots and auto attack must kill a zombie and move the wave counter
		// to 2/10.
		GameLogin3D.ShareInstance.DestoryGoToAnyGate(1);
		player.Until(() => TestPlayer.Label("MainGameTitle/right/wave/label") == "2/10");
	}

	[Fact]
	public void TenKillsSaveTheNextGateAndEveryTenthGateGivesASkillPoint()
	{
		player.NewPlayerPastTheTutorial();
		GameManager.MGameData.UpdateLeaderSkillLevel(1, 30); // a tap kills
		// Gate 9, so the tenth kill lifts the gate to 10.
		GameLogin3D.ShareInstance.DestoryGoToAnyGate(9);
		int points = Info.skillpoint;
		TapUntil(() => Info.gateLevel == 10);
		// The saved row already shows gate 10 by the time the live one does, and gate 10 adds one
		// skill point.
		Assert.Equal((10, points + 1), (DBManager.ShareInstance.MPlayerInfoDB.GetFirst().gateLevel, Info.skillpoint));
		// The wave counter starts again at 0/10 on the new gate.
		Assert.Equal("0/10", TestPlayer.Label("MainGameTitle/right/wave/label"));
		// The new gate's zombies have its own hit points, as after a start on it.
		Assert.Equal(GameManager.MGameData.GetUpgradeDataByLevel(10).zombieHp.ToString(), Board._tempZombieHP.ToString());
	}

	[Fact]
	public void TheFifthGateBringsTheBossOnItsTimerAndTheTopBarButtonsFightOrRetreat()
	{
		player.NewPlayerPastTheTutorial();
		// At level 8, leader skill 1 reaches the gate 5 boss, but as the steps below show, it is
		// too weak to beat the boss in time.
		GameManager.MGameData.UpdateLeaderSkillLevel(1, 8);
		player.Run("click UI Root/MainGameUI/autoclick");
		GameLogin3D.ShareInstance.DestoryGoToAnyGate(5);
		// With no equipment or artifacts, the boss must have the gate's full boss hit points.
		TapUntil(() => Board._zBoss != null);
		// Without equipment or artifacts the boss has the gate's full boss hit points.
		Assert.Equal(GameManager.MGameData.GetUpgradeDataByLevel(5).bossHp.ToString(), Board._maxHp.ToString());
		player.Run("frames 15");
		// After 15 frames, the timer label starts with "29.", so it counts down from 30 seconds
		// and shows decimals.
		Assert.StartsWith("29.", TestPlayer.Label("MainGameTitle/right/time/label"));
		player.Run("tap 540 1200", "frames 2");
		Assert.True(Board._curHp < Board._maxHp);
		Assert.Equal(Board._curHp.ToString(), Hp);

		// The hero alone cannot beat it in 30 s: the fight is lost, farming goes on at gate 5.
		player.Run("frames 600");
		// A lost fight removes the boss and leaves gate 5 in the E_Normal state.
		player.Until(() => Board._zBoss == null);
		Assert.Equal((5, Logic_State_Enum.E_Normal), (Info.gateLevel, GameLogin3D.ShareInstance._state));
		// The test waits for one zombie on the field before pressing btnBoss. That switches to
		// E_Boss and clears the ordinary zombies; btnCetui then returns to E_Normal with no boss.
		player.Until(() => Board.Zombies.Count == 1);
		player.Run("click MainGameTitle/right/btnBoss", "frames 2");
		Assert.Equal(Logic_State_Enum.E_Boss, GameLogin3D.ShareInstance._state);
		Assert.Empty(Board.Zombies);
		player.Run("click MainGameTitle/right/btnCetui", "frames 2");
		Assert.Equal(Logic_State_Enum.E_Normal, GameLogin3D.ShareInstance._state);
		Assert.Null(Board._zBoss);
	}

	[Fact]
	public void ABossKillDropsMaterialsAndEveryFifthGateOpensARegionWithItsOwnLook()
	{
		player.NewPlayerPastTheTutorial();
		GameManager.MGameData.UpdateLeaderSkillLevel(1, 30);
		player.Run("click UI Root/MainGameUI/autoclick");
		GameLogin3D.ShareInstance.DestoryGoToAnyGate(5);
		TapUntil(() => Board._zBoss != null);
		// Material counts are taken before the kill. GetObjects gives null when there are no rows,
		// and an empty dictionary is used then.
		var before = DBManager.ShareInstance.MDyMaterialDB.GetObjects()?.ToDictionary(m => m.st_id, m => m.num) ?? new();
		TapUntil(() => Info.gateLevel == 6);
		// Exactly one material's count must change, and Single fails on none or on two.
		// GetValueOrDefault counts a material that is new since then as 0.
		DyMaterial got = DBManager.ShareInstance.MDyMaterialDB.GetObjects().Single(m => m.num != before.GetValueOrDefault(m.st_id));
		int count = got.num - before.GetValueOrDefault(got.st_id);
		// The drop is between 3 and 10 of that material, and an EffectItemGet on screen must read
		// "name xcount" with the same count.
		Assert.InRange(count, 3, 10);
		Assert.Contains(DBManager.ShareInstance.MStMaterialDB.GetObjectByID(got.st_id).name + " x" + count, GameObject.Find("UI Root")
			.GetComponentsInChildren<EffectItemGet>().Select(e => e.transform.Find("name").GetComponent<UILabel>().text + " " + e.transform.Find("count").GetComponent<UILabel>().text));

		// After the gate 5 kill, play pauses (timeScale 0) while the SceneSwitching clone shows.
		// When time runs again, the bricks wear Brick2, the new region's material.
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("SceneSwitching(Clone)"));
		player.Until(() => Time.timeScale == 1);
		Assert.Equal("Brick2", GameObject.Find("brick/1").GetComponent<MeshRenderer>().sharedMaterial.name);
	}

	[Fact]
	public void FromGateFourteenABossDropsAChestWithEquipmentThatIsSaved()
	{
		player.NewPlayerPastTheTutorial();
		GameManager.MGameData.UpdateLeaderSkillLevel(1, 70);
		player.Run("click UI Root/MainGameUI/autoclick");
		GameLogin3D.ShareInstance.DestoryGoToAnyGate(15);
		// A null list means no rows and counts as 0.
		int before = DBManager.ShareInstance.MDyEquipmentDB.GetObjects()?.Count ?? 0;
		TapUntil(() => Board._zBoss != null);
		TapUntil(() => Info.gateLevel == 16);
		// The gate 15 boss kill leaves a Chest clone and saves exactly one new equipment row; the
		// chest then leaves on its own.
		Assert.NotNull(GameObject.Find("GameRoot/EffectRoot3D/Chest(Clone)"));
		Assert.Equal(before + 1, DBManager.ShareInstance.MDyEquipmentDB.GetObjects().Count);
		player.Until(() => GameObject.Find("GameRoot/EffectRoot3D/Chest(Clone)") == null);
	}

	[Fact]
	public void TheTutorialFollowsThePlayerAndTheAutoAttackButtonTogglesAutoTaps()
	{
		const string grid = "UI Root/MainGameUI/subpanel/root/";
		player.NewPlayerIntoMainGame();
		GuideManager guide = GuideManager.ShareInstance;
		player.Run("click LeaderInfo/close", "frames 1");
		// After the popup closes the guide is at step 1, and each action below moves it on by one.
		Assert.Equal(1, guide.GuideIndex);
		TapUntil(() => guide.GuideIndex == 2); // the first kill
		// The auto button's sprite reads auto_off until it is switched.
		Assert.Equal("auto_off", AutoButton);

		player.Run("click UI Root/MainGameUI/autoclick");
		Assert.Equal((3, "auto_on"), (guide.GuideIndex, AutoButton));
		// AutoTapShown waits for the mark that an auto tap leaves at y 300.
		player.Until(() => AutoTapShown);
		Assert.NotNull(GameObject.Find(grid + "LeaderPanel/panel/grid/LeaderCtrl(Clone)/hand"));
		// The hand sits on the leader row, then on the hero row; clicking each row's button moves
		// the guide to steps 4 and 5.
		player.Run("click " + grid + "LeaderPanel/panel/grid/LeaderCtrl(Clone)/btn", "frames 1");
		Assert.Equal(4, guide.GuideIndex);
		Assert.NotNull(GameObject.Find(grid + "HeroPanel/panel/grid/Hero/hand"));
		player.Run("click " + grid + "HeroPanel/panel/grid/Hero/upgrade", "frames 1");
		Assert.Equal(5, guide.GuideIndex);

		// A second click switches auto attack off. After 16 frames, the test then checks 20 single
		// frames with no auto-tap mark.
		player.Run("click UI Root/MainGameUI/autoclick", "frames 16");
		Assert.Equal("auto_off", AutoButton);
		for (int i = 0; i < 20; i++)
		{
			player.Run("frames 1");
			Assert.False(AutoTapShown);
		}
	}

	[Fact]
	public void TheTutorialsGateFifteenBossDropsAWeaponToEquipBeforeItGoes()
	{
		player.NewPlayerIntoMainGame();
		// The saved guide step is set to 14 and the game restarts, so play resumes at that step.
		PlayerPrefs.SetInt(Tags.TagGuide, 14);
		player.StartAgain();
		GameManager.MGameData.UpdateLeaderSkillLevel(1, 70);
		player.Run("click UI Root/MainGameUI/autoclick");
		GameLogin3D.ShareInstance.DestoryGoToAnyGate(15);
		// The boss kill on gate 15 moves the guide to step 15 and leaves a Weapon clone and the
		// guide's equip button. The gate stays at 15 until that button is clicked; after the
		// click, the gate and guide reach 16 and equipment 1 is saved as equipped.
		TapUntil(() => GuideManager.ShareInstance.GuideIndex == 15);
		player.Until(() => GameObject.Find("UI Root/Guide/container/btn_equip(Clone)") != null);
		Assert.NotNull(GameObject.Find("GameRoot/EnemyRoot/Weapon(Clone)/root/weapon1"));
		Assert.Equal(15, Info.gateLevel);
		player.Run("click UI Root/Guide/container/btn_equip(Clone)");
		player.Until(() => Info.gateLevel == 16);
		Assert.Equal(16, GuideManager.ShareInstance.GuideIndex);
		Assert.True(DBManager.ShareInstance.MDyEquipmentDB.GetObjectsBywheresql("st_id=1")[0].isequiped);
	}

	[Fact]
	public void TheTutorialsSkillStepUsesTheSkillThenPointsAtTheAchievementsButton()
	{
		player.NewPlayerIntoMainGame();
		PlayerPrefs.SetInt(Tags.TagGuide, 6);
		player.StartAgain();
		// Leader skill 2 is learned in both the database and its UI control, and that alone must
		// move the guide to step 7 without any exception.
		DyLeaderSkill learned = DBManager.ShareInstance.MDyLeaderSkillDB.GetObjectByID(2);
		learned.level = 1;
		DBManager.ShareInstance.MDyLeaderSkillDB.Update(learned);
		MainGameUIManager.ShareInstance.UpdateLeaderSkillCtrl(2, learned);
		player.Until(() => GuideManager.ShareInstance.GuideIndex == 7);
		player.Run("frames 2");
		Assert.Empty(EngineHost.Exceptions);
		Assert.NotNull(GameObject.Find("UI Root/Guide/container/Achievement(Clone)"));
	}

	/// <summary>
	/// The auto button's sprite name shows its mode: auto_off, auto_on, or auto_x2 after the
	/// store's speed item.
	/// </summary>
	static string AutoButton => GameObject.Find("UI Root/MainGameUI/autoclick").GetComponent<UISprite>().spriteName;

	/// <summary>An auto tap's mark is shown (a tap's is where the finger was).</summary>
	static bool AutoTapShown => GameObject.Find("UI Root/EffectRoot").GetComponentsInChildren<AutoDestroy>().Any(t => t.transform.localPosition.y == 300);

	[Fact]
	public void TheOfflineRewardPaysForTheTimeAwayUpToEightHours()
	{
		player.NewPlayerPastTheTutorial();
		// Ten hours is past the 8-hour cap, so one case falls on each side of it.
		foreach (int hours in new[] { 3, 10 })
		{
			PlayerInfo saved = null;
			// The callback moves lastQuitTime back by the given hours and saves it, so the restart
			// sees that much time away.
			player.StartAgain(() =>
			{
				saved = DBManager.ShareInstance.MPlayerInfoDB.GetFirst();
				saved.lastQuitTime = DateTime.Now.AddHours(-hours).ToString();
				DBManager.ShareInstance.MPlayerInfoDB.Update(saved);
			});
			player.Until(() => GameObject.Find("OfflineRewardsUIPanel(Clone)/gold")?.GetComponent<UILabel>().text.Length > 0);
			// The coins of a kill on the gate for every 2 minutes away, for at most 8 hours.
			BigInteger paid = GameManager.MGameData.GetUpgradeDataByLevel(1).zombieCoin * (Math.Min(hours, 8) * 30);
			// Worked: 3 hours pay 3 × 30 = 90 kills' coins; 10 hours are capped at 8 × 30 = 240
			// kills' coins.
			Assert.Equal("coinspace" + new BigNumber(paid + ".0").ToHeString(), TestPlayer.Label("OfflineRewardsUIPanel(Clone)/gold"));
			// The reward is already in the live coin total, added on top of the saved coin, when
			// the panel shows.
			Assert.Equal((saved.coin + paid).ToString(), Info.coin.ToString());
			player.Run("click OfflineRewardsUIPanel(Clone)/close", "frames 1");
			Assert.Null(GameObject.Find("OfflineRewardsUIPanel(Clone)"));
		}
	}
}

/*
 * Plays the other screens for a new player past the tutorial, created in the constructor for each
 * test. Commands go through player.Run, and the local Run fails on any exception the engine
 * caught. Label, Sprite and Shown read the scene by path, and SetCoins sets the coin total. Tests
 * often set rows or player fields straight through DBManager or GameData, then click through the
 * screen and check the live PlayerInfo, the buffs and the saved rows.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The other screens of the main game (heroes, store, packs, skill tree, sign-in, settings, catalogues, popups),
/// played through play's commands by a new player past the tutorial.
/// </summary>
[Collection("game data")]
public class ScreensTests : IClassFixture<ServerTests.StandIn>, IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test plays its own new player.
	/// </summary>
	readonly TestPlayer player = new TestPlayer();

	public ScreensTests() { player.NewPlayerPastTheTutorial(); }

	public void Dispose() => player.Dispose();

	static DBManager Db => DBManager.ShareInstance;
	static PlayerInfo Player => GameManager.MGameData.MPlayerInfo;
	static BuffData Buffs => MonoSingleton<BoardData>.ShareInstance.buffs;

	/// <summary>
	/// Exceptions are checked after every batch of commands, not only at the end of a test.
	/// </summary>
	void Run(params string[] commands)
	{
		player.Run(commands);
		Assert.Empty(EngineHost.Exceptions);
	}

	static string Label(string path) => TestPlayer.Label(path);
	static string Sprite(string path) => PlayCommands.Find(path).GetComponent<UISprite>().spriteName;
	static bool Shown(string path) => GameObject.Find(path) != null;

	/// <summary>
	/// -1 for diamonds, as these tests use it, changes only the coins; ProgressTests uses the
	/// reverse form to set diamonds.
	/// </summary>
	static void SetCoins(string coins) => GameManager.MGameData.UpdateCoinOrDiamond(new BigInteger(coins, 10), -1);

	[Fact]
	public void HeroesLevelUpBy1_10_100AndMaxAndShowTooFewCoins()
	{
		const string hero = "HeroPanel/panel/grid/Hero";
		// Three million coins take hero 1 to level 100 through single, ten and hundred steps, but
		// not through Max.
		SetCoins("3000000");
		Run("click MainGameUI/bar/btngrid/2", "frames 10", "click " + hero + "/upgrade", "frames 20");
		Assert.Equal("2", Label(hero + "/lv"));
		// Choices 2 and 3 lift the level to the next ten and then the next hundred: 2 → 10, then
		// 10 → 100.
		foreach (var (choice, level) in new[] { ("2", "10"), ("3", "100") }) {
			Run("click HeroPanel/upgrade", "frames 10", "click HeroPanel/upgradepopup/grid/" + choice, "frames 10",
				"click " + hero + "/upgrade", "frames 20");
			Assert.Equal(level, Label(hero + "/lv"));
		}
		Assert.Equal(100, Db.MDyFarmerDB.GetObjectByID(1).level);
		Assert.True(Player.coin < new BigInteger("3000000", 10));
		// Max goes to the next hundred, which these coins do not reach.
		Run("click HeroPanel/upgrade", "frames 10", "click HeroPanel/upgradepopup/grid/4", "frames 10", "click " + hero + "/upgrade");
		// The Max choice changes the upgrade button's label; a coin-shortage effect appears on the
		// row and the level stays at 100.
		Assert.Equal("购买最大", Label("HeroPanel/upgrade/label"));
		Assert.True(Shown(hero + "/Effect_CoinIsNotEnough(Clone)"));
		Assert.Equal("100", Label(hero + "/lv"));
		// A one followed by thirty zeros is enough for Max to reach 200.
		SetCoins("1" + new string('0', 30));
		Run("frames 20", "click " + hero + "/upgrade", "frames 20");
		Assert.Equal("200", Label(hero + "/lv"));
		// Max on hero 12, the second row: its effect is placed on the hero in the field, and the levels are paid for.
		// It is made while the leader tab is shown, and its row is there when the heroes come back.
		Player.heroconfig = "1,12";
		Run("click MainGameUI/bar/btngrid/1", "frames 10");
		GameManager.MGameData.UpdateFarmerCreate(12, 1);
		GameManager.MGameData.UpdateFarmerLevel(12, 1);
		Run("click MainGameUI/bar/btngrid/2", "frames 10");
		BigInteger coins = Player.coin;
		// "#2" picks the second row with that name, which is hero 12's, and Max takes it from
		// level 1 to 100.
		Run("frames 20", "click " + hero + "#2/upgrade", "frames 20");
		Assert.Equal(100, Db.MDyFarmerDB.GetObjectByID(12).level);
		Assert.True(Player.coin < coins);
		// Ten levels cost what ten single levels do, from level 1 as from 21.
		int quality = Db.MStFarmerDB.GetObjectByID(1).quality;
		// The step of ten goes up to the next multiple of ten, so it is checked against the sum of
		// single steps.
		foreach (int from in new[] { 1, 21 }) {
			GameManager.MGameData.GetFarmerCanLevelUpNew(1, from, 10, Player.coin, out BigInteger ten, out _, quality);
			BigInteger sum = 0;
			// from / 10 * 10 + 10 is the next multiple of ten: from 1 the loop sums levels 1 to 9,
			// and from 21 it sums levels 21 to 29.
			for (int l = from; l < from / 10 * 10 + 10; l++) {
				GameManager.MGameData.GetFarmerCanLevelUpNew(1, l, 1, Player.coin, out BigInteger one, out _, quality);
				sum += one;
			}
			Assert.Equal(sum.ToString(), ten.ToString());
		}
	}

	[Fact]
	public void ADrawnHeroInTheLineupIsListedAndItsInfoPopupShowsIt()
	{
		GameManager.MGameData.UpdateGateLevel(7);
		Run("click MainGameUI/bar/btngrid/2", "frames 10", "click HeroPanel/draw", "frames 2", "click DrawHeroCardPopup/free", "frames 120",
			"click DrawHeroCardPopup/btn_close", "frames 2");
		// A new player's first free draw is the guided one: hero 13.
		DyFarmer drawn = Db.MDyFarmerDB.GetObjects().Single(f => f.st_id != 1 && f.level > 0);
		// Single fails unless exactly one hero other than hero 1 has a level.
		Assert.Equal(13, drawn.st_id);
		Run("click HeroPanel/config", "frames 2", "click HeroConfigureUIPanel/scroll/herocardgrid/" + drawn.st_id + "/card", "frames 2",
			"click HeroConfigureUIPanel/btn_close", "frames 2");
		HeroCtrl row = HeroUIManager.ShareInstance.heroList.Single(h => h.stFarmer.id == drawn.st_id);
		UICamera.Click(row.transform.Find("card").gameObject);
		Run("frames 1");
		StFarmer st = Db.MStFarmerDB.GetObjectByID(drawn.st_id);
		// The info popup shows the hero's name, level 1 and its count text.
		Assert.Equal((st.name, "1", "0次"), (Label("HeroInfo/name"), Label("HeroInfo/lv"), Label("HeroInfo/count")));
		// Card sprites cycle through ten images: hero 13 gives (12 % 10) + 1 = 3, so the sprite is
		// hero_3.
		Assert.Equal("hero_" + ((st.id - 1) % 10 + 1), Sprite("HeroInfo/card"));
		// The first skill unlocks at level 10.
		Assert.Equal("10", Label("HeroInfo/skillroot/skill1/lockinfo/unlocklvl"));
		Run("click HeroInfo/close", "frames 1");
		Assert.False(Shown("HeroInfo"));
	}

	[Fact]
	public void StoreItemsTakeTheirDiamondsAndWorkAndAreRefusedWhenShort()
	{
		// Leader skill 2 is learned and was used 10 s ago, so it is cooling down; store item 2
		// clears usetime to the empty string.
		DyLeaderSkill skill = Db.MDyLeaderSkillDB.GetObjectByID(2);
		skill.level = 1;
		skill.usetime = DateTime.Now.AddSeconds(-10).ToString();
		Db.MDyLeaderSkillDB.Update(skill);
		// Item 1 must add at least 5000 times the current zombie coin.
		BigInteger coins = Player.coin, rain = new BigInteger("5000", 10) * MonoSingleton<BoardData>.ShareInstance._tempZombieCoin;
		int gate = Player.gateLevel;
		string[] buy = Enumerable.Range(1, 5).Select(i => "click StorePanel/panel/grid/" + i).ToArray();
		// Worked diamonds: items 1 to 5 cost 100, 100, 100, 50 and 80, so the total goes 1000 →
		// 900 → 800 → 700 → 650 → 570.
		Run("click MainGameUI/bar/btngrid/6", "frames 20", buy[0], "frames 150");
		Assert.Equal(900, Player.diamond);
		Assert.True(Player.coin >= coins + rain);
		Run(buy[1], "frames 20");
		Assert.Equal((800, ""), (Player.diamond, Db.MDyLeaderSkillDB.GetObjectByID(2).usetime));
		Run(buy[2], "frames 20");
		// Item 3 sets StoreAttackValue to 2 and shows a timer that starts just under two hours.
		Assert.Equal((700, "2"), (Player.diamond, Buffs.StoreAttackValue.ToString()));
		Assert.StartsWith("01:59:", Label("StorePanel/panel/grid/3/time"));
		Run(buy[3], "frames 20");
		// Item 4 moves one gate on. Item 5 sets AutoAttackSpeed to 3 and switches the auto button
		// to auto_x2.
		Assert.Equal((650, gate + 1), (Player.diamond, Player.gateLevel));
		Run(buy[4], "frames 20");
		Assert.Equal((570, 3, "auto_x2"), (Player.diamond, Buffs.AutoAttackSpeed, Sprite("MainGameUI/autoclick")));
		// At 40 diamonds every item is refused, so the diamonds and the gate stay as they are.
		GameManager.MGameData.UpdateCoinOrDiamond(-1, 40);
		foreach (string b in buy) Run(b, "frames 20");
		Assert.Equal((40, gate + 1), (Player.diamond, Player.gateLevel));
	}

	[Fact]
	public void DiamondAndSupplyPacksCallPayAndOnlyAConfirmGrantsThem()
	{
		Run("click MainGameUI/bar/btngrid/6", "frames 20");
		// Store items 6 to 10 and packs 1 to 4 are paid through Pay, so clicks alone grant
		// nothing: 1000 diamonds, no equipment rows and one hero copy.
		for (int i = 6; i <= 10; i++) Run("click StorePanel/panel/grid/" + i, "frames 20");
		Run("click MainGameTitle/package", "frames 1");
		for (int i = 1; i <= 4; i++) Run("click PackageUIPanel/packs/" + i, "frames 5");
		Run("frames 30");
		Assert.Equal(1000, Player.diamond);
		Assert.Null(Db.MDyEquipmentDB.GetObjects());
		Assert.Equal(1, Db.MDyFarmerDB.GetObjects().Sum(f => f.count));
		Run("click StorePanel/panel/grid/6", "frames 1");
		// Only GameManager's confirm grants item 6: 1000 → 1060 diamonds, with the info popup.
		GameManager.ShareInstance.OnPurchaseConfirm();
		Run("frames 1");
		Assert.Equal((1060, "60钻石充值成功"), (Player.diamond, Label("InfoPopup(Clone)/desc")));
		Run("click InfoPopup(Clone)/close", "click PackageUIPanel/packs/3", "frames 1");
		// Pack 3 is confirmed through PackageUIManager's own OnPurchaseConfirm and adds five hero
		// copies, 1 → 6.
		GameObject.Find("PackageUIPanel").GetComponent<PackageUIManager>().OnPurchaseConfirm();
		Run("frames 1");
		Assert.Equal(6, Db.MDyFarmerDB.GetObjects().Sum(f => f.count));
		Assert.Equal("更多英雄补给包购买成功!", Label("InfoPopup(Clone)/desc"));
	}

	[Fact]
	public void TalentsUnlockWithSkillPointsAndAResetFor100DiamondsGivesThemBack()
	{
		const string unlock = "click SkillTreeUI/InfoPanel/skillinfo/upgradebtn";
		// With no skill points, the unlock button saves no talent.
		Run("click MainGameTitle/top/SkillTree", "frames 1", unlock, "frames 1");
		Assert.Null(Db.MDySkillTreeDB.GetObjects());
		Run("click SkillTreeUI/close", "frames 1");
		// With one point, talent 1 is saved and the point is spent, in both the live and the saved
		// player.
		Player.skillpoint = 1;
		Run("click MainGameTitle/top/SkillTree", "frames 1", unlock, "frames 1");
		Assert.Equal(1, Db.MDySkillTreeDB.GetObjects().Single().st_id);
		Assert.Equal(0, Db.MPlayerInfoDB.GetFirst().skillpoint);
		Assert.NotNull(GameManager.MGameData.GetHaveSkillTree(1));
		// Talent 2 of branch 1 cannot be unlocked with no points left, so the table still holds
		// one row.
		Run("click SkillTreeUI/tree/skilltree1/2/SkillTree", "frames 1", unlock, "frames 1");
		Assert.Single(Db.MDySkillTreeDB.GetObjects());
		// The reset deletes every talent row, gives the point back and takes 100 diamonds: 1000 →
		// 900.
		Run("click SkillTreeUI/resetbtn", "frames 1");
		Assert.Null(Db.MDySkillTreeDB.GetObjects());
		Assert.Equal((1, 900), (Player.skillpoint, Player.diamond));
		Assert.Null(GameManager.MGameData.GetHaveSkillTree(1));
		Assert.Equal("1[FFEA47]个技能点可用", Label("SkillTreeUI/skillpoint"));
		// Talent 30 doubles the worn gear's bonus as the game starts with it; a reset takes that back.
		Db.MDyEquipmentDB.Insert(new DyEquipment { st_id = 5, level = 1, count = 1, isequiped = true });
		// UpdateTempValue works out _allAttackValue from the worn gear; once UpdateSkillTree has
		// loaded talent 30, the same call gives twice the value.
		Db.MDyEquipmentDB.UpdateTempValue();
		float gear = Db.MDyEquipmentDB._allAttackValue;
		Db.MDySkillTreeDB.Insert(new DySkillTree { st_id = 30 });
		GameManager.MGameData.UpdateSkillTree();
		Db.MDyEquipmentDB.UpdateTempValue();
		Assert.Equal(gear * 2, Db.MDyEquipmentDB._allAttackValue);
		// A reset through the panel brings the value back without a further UpdateTempValue call.
		Run("click SkillTreeUI/close", "frames 1", "click MainGameTitle/top/SkillTree", "frames 1", "click SkillTreeUI/resetbtn", "frames 1");
		Assert.Equal(gear, Db.MDyEquipmentDB._allAttackValue);
	}

	[Fact]
	public void SigningInGivesEachDaysRewardOnceADay()
	{
		// Days 1 to 8 give in turn: 1000 coins, 20 diamonds, 5 of material 4, equipment 4, an artifact point, hero 6,
		// a skill point and can 37 (of which the player has 2).
		var days = new (Func<long> read, long gain)[] {
			(() => long.Parse(Player.coin.ToString()), 1000), (() => Player.diamond, 20),
			(() => Db.MDyMaterialDB.GetDyMaterialByStID(4)?.num ?? 0, 5), (() => Db.MDyEquipmentDB.GetObjects()?.Sum(e => e.count) ?? 0, 1),
			(() => Player.artifact, 1), (() => Db.MDyFarmerDB.GetObjectByID(6).level, 1), (() => Player.skillpoint, 1),
			(() => Db.MDyCanDB.GetDyCanByStID(37)?.num ?? 0, 1), (() => Db.MDyCanDB.GetDyCanByStID(33)?.num ?? 0, 3) };
		// Can 37 starts at 2, so day 8's reward adds to a row that is already there. The rewritten
		// day-9 row gives can 33, of which the player has none, so a new row must be made.
		Db.MDyCanDB.Insert(new DyCan { st_id = 37, level = 1, num = 2 });
		// Day 9 here gives three of can 33, which the player has none of.
		Db.MDySignTaskDB.Update(new DySignTask { id = 9, signType = 8, signId = 33, signCount = 3, signTime = "empty" });
		// For each day, the test signs in, reads the gain, tries a second time the same day, and
		// closes the panel.
		for (int day = 1; day <= days.Length; day++) {
			if (day > 1) {
				// A day passes: the last sign-in was yesterday.
				DySignTask last = Db.MDySignTaskDB.GetObjectByID(day - 1);
				// Moving the previous day's signTime back to yesterday opens the next day's
				// sign-in.
				last.signTime = DateTime.Now.AddDays(-1).ToString();
				Db.MDySignTaskDB.Update(last);
			}
			SignTaskUIManager.ShowSelf();
			long before = days[day - 1].read();
			Run("frames 1", "click SignTaskUIManager/btnget", "frames 1");
			Assert.Equal("签到成功!", Label("InfoPopup(Clone)/desc"));
			long gain = days[day - 1].read() - before;
			// A second click on the same day shows no popup, and from day 2 on it must add nothing
			// more.
			Run("click InfoPopup(Clone)/close", "click SignTaskUIManager/btnget", "frames 1");
			Assert.False(Shown("InfoPopup(Clone)"));
			if (day > 1) Assert.Equal(gain, days[day - 1].read() - before);
			// Only a lower bound is checked for day 1's coins; every later day must gain its exact
			// amount.
			Assert.InRange(gain, days[day - 1].gain, day == 1 ? long.MaxValue : days[day - 1].gain);
			Run("click SignTaskUIManager/close", "frames 1");
		}
	}

	[Fact]
	public void SettingsSwitchAndAreKeptAndContactUsOpens()
	{
		Run("click MainGameTitle/setting", "frames 1");
		Assert.Equal("关", Label("SettingUIPanel/shadow/switch"));
		// One click flips each switch: antialiasing and shadow turn on, music and sound turn off,
		// and the language becomes English. The saved row, QualitySettings.shadows and
		// Localization.language must all agree.
		foreach (string s in new[] { "antialiasing", "shadow", "music", "sound", "language" }) Run("click SettingUIPanel/" + s);
		PlayerInfo saved = Db.MPlayerInfoDB.GetFirst();
		Assert.Equal((true, true, false, false, "English"), (saved.antialiasing, saved.shadow, saved.music, saved.sound, saved.language));
		Assert.Equal((ShadowQuality.HardOnly, "English"), (QualitySettings.shadows, Localization.language));
		Assert.Equal(("关", "en"), (Label("SettingUIPanel/music/switch"), Sprite("SettingUIPanel/language/icon")));
		Run("click SettingUIPanel/contactus", "frames 1");
		Assert.True(Shown("ContactUsPopup"));
		Run("click ContactUsPopup/close", "click SettingUIPanel/close", "frames 1");
		Assert.False(Shown("ContactUsPopup") || Shown("SettingUIPanel"));
	}

	[Fact]
	public void TheCataloguesListMaterialsRecipesAndArtifacts()
	{
		// Seven of material 4 are inserted so they show in the first row of the material panel.
		Db.MDyMaterialDB.Insert(new DyMaterial { st_id = 4, num = 7 });
		Run("click MainGameUI/bar/btngrid/3", "frames 10", "click CanPanel/root/scroll/bar/btn_material", "frames 1");
		Assert.Equal(("材料4", "7", "material4"), (Label("MaterialUIPanel/scroll/materialgrid/Material/name"),
			Label("MaterialUIPanel/scroll/materialgrid/Material/num"), Sprite("MaterialUIPanel/scroll/materialgrid/Material/icon")));
		Run("click MaterialUIPanel/close", "click CanPanel/root/scroll/bar/btn_manual", "frames 1");
		Transform page2 = PlayCommands.Find("ManualUI/scroll/manualgrid").transform.GetChild(1);
		// The manual grid holds nine pages, and its second child is checked.
		Assert.Equal(9, page2.parent.childCount);
		Assert.Equal(("材料4", "canned9", "罐头2\n(4星)"), (page2.Find("material1/name").GetComponent<UILabel>().text,
			page2.Find("can4/icon").GetComponent<UISprite>().spriteName, page2.Find("can4/name").GetComponent<UILabel>().text));
		Run("click ManualUI/close", "click MainGameUI/bar/btngrid/5", "frames 10", "click ArtifactPanel/btn_manual", "frames 1");
		Assert.Equal("神器1", Label("ArtifactManualUI/info/name"));
		// Clicking the fifth entry of the artifact grid replaces the first artifact's info with
		// artifact 5's.
		UICamera.Click(PlayCommands.Find("ArtifactManualUI/scroll/artifactgrid").transform.GetChild(4).gameObject);
		Run("frames 1");
		Assert.Equal(("神器5", "artifact_5", "5% 0.1"), (Label("ArtifactManualUI/info/name"), Sprite("ArtifactManualUI/info/icon"),
			Label("ArtifactManualUI/info/property")));
		Run("click ArtifactManualUI/close", "frames 1");
		Assert.False(Shown("ArtifactManualUI"));
	}

	[Fact]
	public void TappingTheFlyingGiftGivesFiveDiamonds()
	{
		GameObject gift = SpriteGift.ShowSpriteGift();
		Run("frames 60");
		// After 60 frames, the gift's screen point is taken for the tap and its local position is
		// kept for the comparison below.
		Vector3 screen = Camera.main.WorldToScreenPoint(gift.transform.position), at = gift.transform.localPosition;
		// Tapped in the pause between hops, it stays put while it opens.
		Run("tap " + screen.x + " " + screen.y, "frames 25");
		// Forty frames after the tap, the popup shows 5 diamonds, the total goes 1000 → 1005, and
		// the gift is gone.
		Assert.Equal(at, gift.transform.localPosition);
		Run("frames 15");
		Assert.Equal(("diamondspace5", 1005), (Label("Sprite'sGiftPopup/diamond"), Player.diamond));
		Assert.False(Shown("GameRoot/EffectRoot3D/Sprite'sGift"));
		Run("click Sprite'sGiftPopup/close", "frames 1");
		Assert.False(Shown("Sprite'sGiftPopup"));
	}

	[Fact]
	public void ALeaderSkillUnlockPopsUpAndItsInfoShowsTheSkill()
	{
		// One hundred thousand coins pay for the leader row's four level-ups, and the last of them
		// brings the unlock popup.
		SetCoins("100000");
		Run("click MainGameUI/bar/btngrid/1", "frames 10");
		for (int i = 0; i < 4; i++) Run("click MainGameUI/subpanel/root/LeaderPanel/panel/grid/LeaderCtrl(Clone)/btn", "frames 20");
		Assert.Equal(("skill_0_1", "领袖技能2"), (Sprite("UnlockSkillPopup/icon"), Label("UnlockSkillPopup/name")));
		Run("click UnlockSkillPopup/close", "frames 1");
		Assert.False(Shown("UnlockSkillPopup"));
		// The third entry of the leader list has level 0 in its info panel.
		UICamera.Click(LeaderUIManager.ShareInstance.leaderList[2].transform.Find("icon").gameObject);
		Run("frames 1");
		Assert.Equal(("领袖技能3", "0", "30分钟冷却时间"), (Label("LeaderSkillInfo/name"), Label("LeaderSkillInfo/lv"), Label("LeaderSkillInfo/cd")));
		Run("click LeaderSkillInfo/close", "frames 1");
		Assert.False(Shown("LeaderSkillInfo"));
	}
}

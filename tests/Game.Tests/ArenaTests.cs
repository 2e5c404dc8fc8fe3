using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Saving to the server and the arena (PK battle, weekly reward, floor rank list), through play's commands on the
/// server stand-in, as a player goes.
/// </summary>
[Collection("game data")]
public class ArenaTests : IClassFixture<ServerTests.StandIn>, IDisposable
{
	readonly TestPlayer player = new TestPlayer();

	public void Dispose() => player.Dispose();

	static PlayerInfo Info => GameManager.MGameData.MPlayerInfo;

	/// <summary>A field of the player's record as the server keeps it.</summary>
	static string Saved(TestPlayer p, string key) => ServerTests.Record(p.Account)[key].ToString();

	static GameObject Find(string path) => GameObject.Find(path);

	/// <summary>Other players new to the arena, then this one in the main game at floor 12, where the arena opens.</summary>
	internal static void IntoMainGameAtFloor12(TestPlayer player, int others)
	{
		for (int i = 0; i < others; i++)
		{
			using TestPlayer other = new TestPlayer();
			other.LogIn();
			other.Until(() => TestPlayer.Scene == "Story");
		}
		player.StartProgram();
		player.NewPlayerIntoMainGame();
		Info.gateLevel = 12;
		player.Run("frames 2");
	}

	/// <summary>The top bar's arena button, until the lobby has the server's answer on the top three.</summary>
	internal static void EnterArena(TestPlayer player)
	{
		player.Run("click MainGameTitle/pk");
		player.Until(() => Find("PKUIPanel") != null && TestPlayer.Label("PKUIPanel/top/1/name") != "");
	}

	[Fact]
	public void TheSaveButtonTheTwentySecondSaveAndTheQuitSendTheRecordThatAFreshDeviceGetsBack()
	{
		player.NewPlayerIntoMainGame();
		GameManager.MGameData.UpdateArtifact(1);
		player.Run("click MainGameTitle/save");
		player.Until(() => Saved(player, "artifactPoint") == "1");
		// Within its 5 s cool-down the button sends nothing; after it, it sends again.
		GameManager.MGameData.UpdateArtifact(2);
		player.Run("click MainGameTitle/save", "frames 10");
		Assert.Equal("1", Saved(player, "artifactPoint"));
		player.Run("frames 150", "click MainGameTitle/save");
		player.Until(() => Saved(player, "artifactPoint") == "2");
		// No click: the save every 20 s.
		GameManager.MGameData.UpdateArtifact(3);
		player.Until(() => Saved(player, "artifactPoint") == "3");
		GameManager.MGameData.UpdateArtifact(4);
		Info.gateLevel = 12;
		player.Run("quit");

		using TestPlayer device = new TestPlayer(player.Account);
		device.Until(() => Saved(device, "artifactPoint") == "4");
		device.LogIn();
		device.Until(() => TestPlayer.Scene == "MainGame");
		Assert.Equal((4, 12), (Info.artifact, Info.gateLevel));
	}

	[Fact]
	public void APkBattleAgainstTheServersPickIsSentAndItsResultShowsTheNewRankAndPoints()
	{
		IntoMainGameAtFloor12(player, 2);
		EnterArena(player);
		// A flying gift is left behind with the main scene.
		SpriteGift.ShowSpriteGift();
		player.Run("frames 2", "click PKUIPanel/pk");
		player.Until(() => TestPlayer.Scene == "PK");
		Assert.False(SpriteGift.isExist);
		player.Until(() => Find("PKOverTime") != null);
		Assert.NotEqual(player.Account, Tags.MRankOtherPlayer.name);
		Assert.Equal((player.Account, Tags.MRankOtherPlayer.name), (TestPlayer.Label("PKOverTime/hero1/name"), TestPlayer.Label("PKOverTime/hero2/name")));
		PlayerPKCtrl me = PkManager.ShareInstance._hero1, other = PkManager.ShareInstance._hero2;
		Assert.True(me._allAttack > 0 && other._allAttack > 0 && PkManager.ShareInstance._bossPK.curHp < PkManager.ShareInstance._bossPK.maxHp);
		bool win = me._allAttack >= other._allAttack;
		Assert.Equal(win, Find("PKOverTime/hero1/win") != null);
		Assert.Equal((win ? 20 : 0) + "胜点", TestPlayer.Label("PKOverTime/subScore"));
		player.Run("frames 60");
		Assert.Equal(("塑料勇者c", "胜点" + (win ? 20 : 0)), (TestPlayer.Label("PKOverTime/rankLabel1"), TestPlayer.Label("PKOverTime/rankLabel2")));
		Assert.Null(Find("PKTimePanel"));
		player.Run("click PKOverTime/Click");
		player.Until(() => TestPlayer.Scene == "MainGame");

		// A refused result: back to the main game.
		string over = URLCreate.OverPK;
		URLCreate.OverPK = URLCreate.CreateUser;
		player.Run("frames 30");
		EnterArena(player);
		player.Run("click PKUIPanel/pk");
		player.Until(() => TestPlayer.Scene == "PK");
		player.Run("frames 600");
		player.Until(() => TestPlayer.Scene == "MainGame");
		URLCreate.OverPK = over;
	}

	[Fact]
	public void TheWeeklyPkRewardIsGrantedOncePerWeek()
	{
		// Three others ahead of this new player: no top-three place, so rank level 1's reward ("10").
		IntoMainGameAtFloor12(player, 3);
		EnterArena(player);
		player.Run("frames 2");
		Assert.Null(Find("PKPopupPanel(Clone)"));
		// The first visit notes the date; say it was last week.
		GiftDB gift = DBManager.ShareInstance.MGiftDBService.GetGiftDB();
		gift.getDate = DateTime.Parse(Tags.MHttpPlayer.systemTime).AddDays(-8).ToString("yyyy-MM-dd HH:mm:ss");
		DBManager.ShareInstance.MGiftDBService.Update(gift);
		(int diamond, int artifact) = (Info.diamond, Info.artifact);
		player.Run("click PKUIPanel/close", "frames 2");
		EnterArena(player);
		player.Run("frames 2");
		Assert.Equal(("1000 金币", "20 钻石", "1 神器点"), (TestPlayer.Label("PKPopupPanel(Clone)/gift/grid/g1/content"),
			TestPlayer.Label("PKPopupPanel(Clone)/gift/grid/g2/content"), TestPlayer.Label("PKPopupPanel(Clone)/gift/grid/g3/content")));
		Assert.Equal((diamond + 20, artifact + 1), (Info.diamond, Info.artifact));

		player.Run("click PKPopupPanel(Clone)/close", "click PKUIPanel/close", "frames 2");
		EnterArena(player);
		player.Run("frames 2");
		Assert.Null(Find("PKPopupPanel(Clone)"));
		Assert.Equal((diamond + 20, artifact + 1), (Info.diamond, Info.artifact));
	}

	[Fact]
	public void TheFloorRankListShowsTheTiersAndTopPlayersAndAReachedTierIsClaimedOnce()
	{
		player.NewPlayerIntoMainGame();
		Info.gateLevel = 999;
		player.Run("click MainGameTitle/save");
		player.Until(() => Saved(player, "bigLayer") == "999");
		player.Run("frames 5", "click MainGameTitle/ranklist");
		player.Until(() => Find("LevelRankUIPanel(Clone)/selfIndex") != null && TestPlayer.Label("LevelRankUIPanel(Clone)/selfIndex") == "我的排名:1");
		Transform rows = Find("LevelRankUIPanel(Clone)/players/grid").transform, tiers = Find("LevelRankUIPanel(Clone)/rewards/grid").transform;
		Assert.Equal(("1", player.Account, "999"), (Text(rows.GetChild(0), "index"), Text(rows.GetChild(0), "name"), Text(rows.GetChild(0), "num")));
		Assert.Equal(("第1名奖励", "500", "第51~200名奖励"), (Text(tiers.GetChild(0), "name"), Text(tiers.GetChild(0), "count"), Text(tiers.GetChild(5), "name")));

		int diamond = Info.diamond;
		player.Run("click LevelRankUIPanel(Clone)/btn");
		player.Until(() => Find("InfoPopup(Clone)") != null);
		Assert.Equal(("领取成功", diamond + 500), (TestPlayer.Label("InfoPopup(Clone)/desc"), Info.diamond));
		Assert.Null(Find("LevelRankUIPanel(Clone)/btn"));

		player.Run("click InfoPopup(Clone)/close", "click LevelRankUIPanel(Clone)/close", "frames 2", "click MainGameTitle/ranklist");
		player.Until(() => Find("LevelRankUIPanel(Clone)/selfIndex") != null && TestPlayer.Label("LevelRankUIPanel(Clone)/selfIndex") == "我的排名:1"
			&& Find("LevelRankUIPanel(Clone)/rewards/grid").transform.childCount > 0);
		player.Run("click LevelRankUIPanel(Clone)/btn");
		player.Until(() => Find("InfoPopup(Clone)") != null);
		Assert.Equal(("本赛季奖励已领取", diamond + 500), (TestPlayer.Label("InfoPopup(Clone)/desc"), Info.diamond));

		// The server out of reach: the list closes.
		string list = URLCreate.RankList;
		URLCreate.RankList = "http://127.0.0.1:1/";
		player.Run("click InfoPopup(Clone)/close", "click LevelRankUIPanel(Clone)/close", "frames 2", "click MainGameTitle/ranklist", "frames 30");
		URLCreate.RankList = list;
		Assert.Null(Find("LevelRankUIPanel(Clone)"));
		// A refused list: the claim waits for the player's rank and sends nothing.
		URLCreate.RankList = URLCreate.CreateUser;
		player.Run("click MainGameTitle/ranklist");
		player.Until(() => Find("LevelRankUIPanel(Clone)/rewards/grid")?.transform.childCount > 0);
		player.Run("frames 30", "click LevelRankUIPanel(Clone)/btn", "frames 30");
		URLCreate.RankList = list;
		Assert.Null(Find("InfoPopup(Clone)"));
	}

	static string Text(Transform row, string label) => row.Find(label).GetComponent<UILabel>().text;
}

/// <summary>The arena's entry from the top bar, on a server of its own (it refuses the top three to fewer than three players).</summary>
[Collection("game data")]
public class ArenaEntryTests : IClassFixture<ServerTests.StandIn>, IDisposable
{
	readonly TestPlayer player = new TestPlayer();

	public void Dispose() => player.Dispose();

	[Fact]
	public void TheArenaOpensFromTheTopBarWithTheTopThreeAndWaitsWhileTheServerRefusesThem()
	{
		ArenaTests.IntoMainGameAtFloor12(player, 0);
		// A refused rank, then a refused login: the mask goes and the arena stays shut.
		string rank = URLCreate.GetRankUrl, login = URLCreate.LoginUrl;
		URLCreate.GetRankUrl = URLCreate.CreateUser;
		player.Run("click MainGameTitle/pk");
		player.Until(() => !PlayCommands.Find("UI Root/SingleMask/mask").activeSelf);
		URLCreate.GetRankUrl = rank;
		URLCreate.LoginUrl = URLCreate.CreateUser;
		player.Run("click MainGameTitle/pk");
		player.Until(() => !PlayCommands.Find("UI Root/SingleMask/mask").activeSelf);
		URLCreate.LoginUrl = login;
		Assert.Null(GameObject.Find("PKUIPanel"));
		player.Run("click MainGameTitle/pk");
		player.Until(() => GameObject.Find("PKUIPanel") != null);
		player.Run("frames 30", "click PKUIPanel/pk", "frames 30");
		Assert.Equal(("0胜点", "塑料勇者c", "定位赛(胜/负):0/0", ""), (TestPlayer.Label("PKUIPanel/point"), TestPlayer.Label("PKUIPanel/rank"),
			TestPlayer.Label("PKUIPanel/saishi"), TestPlayer.Label("PKUIPanel/top/1/name")));
		Assert.Equal("MainGame", TestPlayer.Scene);
		Assert.False(PlayCommands.Find("UI Root/SingleMask/mask").activeSelf);

		// Two more players: the top three now.
		ServerTests.NewAccount("a" + player.Account);
		ServerTests.NewAccount("b" + player.Account);
		player.Run("click PKUIPanel/close", "frames 2");
		ArenaTests.EnterArena(player);
		player.Run("frames 1");
		Assert.Equal((player.Account, "a" + player.Account, "b" + player.Account), (TestPlayer.Label("PKUIPanel/top/1/name"),
			TestPlayer.Label("PKUIPanel/top/2/name"), TestPlayer.Label("PKUIPanel/top/3/name")));
		// The weekly reward's countdown, from the rewards' "date".
		Assert.Matches(@"^\d天 \d+:\d+:\d+$", TestPlayer.Label("PKUIPanel/timeStr"));
	}
}

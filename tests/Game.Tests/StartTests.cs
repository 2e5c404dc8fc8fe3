/*
 * Plays the game from its title screen through TestPlayer's text commands and waits, against the
 * same local game server fixture as ServerTests. The shared collection keeps these tests from
 * running alongside the other game-data tests, and each test's TestPlayer is disposed when it
 * ends.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The way from the title screen into the main game, through play's commands on the server stand-in, as a player goes.
/// </summary>
[Collection("game data")]
public class StartTests : IClassFixture<ServerTests.StandIn>, IDisposable
{
	/// <summary>
	/// xUnit builds a new class instance per test, so each test gets a new player.
	/// </summary>
	readonly TestPlayer player = new TestPlayer();

	public void Dispose() => player.Dispose();

	static string Scene => TestPlayer.Scene;

	[Fact]
	public void TheTitleComesUpAndItsStartButtonOpensTheLoginPanel()
	{
		player.Run("frames 1");
		Assert.False(Openning.ShareInstance._mask.activeSelf);
		// After the click the start button is gone and the login panel clone with its name input
		// exists.
		player.Run("click BtnStart");
		Assert.Null(GameObject.Find("BtnStart"));
		Assert.NotNull(PlayCommands.Find("LoginPanel(Clone)/nameinput").GetComponent<UIInput>());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ANewPlayerLogsInAndGoesThroughTheStoryIntoTheMainGame()
	{
		player.LogIn();
		player.Until(() => Scene == "Story");
		Assert.NotNull(GameObject.Find("p1"));
		player.Until(() => GameObject.Find("p2") != null);
		player.Until(() => GameObject.Find("Zombie3(Clone)") != null);
		player.Until(() => Scene == "MainGame");
		Assert.True(DBManager.ShareInstance.MHttpPlayerDB.GetFirst().userId >= 3000);
	}

	[Fact]
	public void AReturningPlayerLogsInByItselfAndGoesStraightToTheMainGame()
	{
		player.NewPlayerIntoMainGame();
		player.Run("frames 2", "quit");
		// The restart keeps the saved login, so pressing start skips the story: the first scene
		// after Openning and Loading must be MainGame.
		player.StartProgram();
		player.Run("frames 1", "click BtnStart");
		player.Until(() => Scene != "Openning" && Scene != "Loading");
		Assert.Equal("MainGame", Scene);
	}

	[Fact]
	public void TheMainGameSetsUpThePlayerHeroesFirstZombieAndBars()
	{
		player.NewPlayerIntoMainGame();
		player.Run("frames 30");
		Assert.Empty(EngineHost.Exceptions);
		Assert.NotNull(GameObject.Find("PlayerPoint/Player(Clone)"));
		BoardData board = MonoSingleton<BoardData>.ShareInstance;
		Assert.Equal((Farmer_Type)1, Assert.Single(board.Heros).MCurrent_Farmer_Type);
		Zombie zombie = Assert.Single(board.Zombies);
		Assert.Equal(zombie.zombieName, TestPlayer.Label("MainGameTitle/hp/title"));
		// A new player's gold label and a wave counter of 0 out of 10.
		Assert.Equal(("coinspace1.00k", "0/10"), (TestPlayer.Label("MainGameTitle/gold"), TestPlayer.Label("MainGameTitle/right/wave/label")));
		Assert.Equal(6, MainGameUIManager.ShareInstance.panels.Count);
		// A first player's guide starts at the leader's info, the bottom bar hidden until it is done.
		Assert.NotNull(GameObject.Find("LeaderInfo"));
		Assert.False(MainGameUIManager.ShareInstance.gameObject.activeSelf);
	}
}

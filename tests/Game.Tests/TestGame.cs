using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Test helpers shared by the game's tests.</summary>
static class TestGame
{
	/// <summary>Points the engine and the game's cached state (data, singletons) at folder, as a new start of the program finds them.</summary>
	public static void UseDataDir(string folder)
	{
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
		const BindingFlags any = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
		typeof(Application).GetMethod("ResetPaths", any).Invoke(null, null);
		typeof(PlayerPrefs).GetMethod("Forget", any).Invoke(null, null);
		foreach (Type t in typeof(GameManager).Assembly.GetTypes())
			if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
				t.BaseType.GetField("_instance", any).SetValue(null, null);
		GameManager.MGameData = null;
		MainGameUIManager.popupPanels.Clear();
	}

	/// <summary>Openning.Start as the first scene runs it: the save's upgrade steps.</summary>
	public static void StartOpenning()
	{
		Openning openning = new GameObject("Openning").AddComponent<Openning>();
		openning._mask = new GameObject("mask");
		EngineHost.Frame();
		Assert.Empty(EngineHost.Exceptions);
		Assert.False(openning._mask.activeSelf);
	}

	/// <summary>The main scene on a fresh save in folder, past the tutorial (which hides the bottom bar at first).</summary>
	public static void MainGamePastTheTutorial(string folder)
	{
		UseDataDir(folder);
		StartOpenning();
		EngineHost.Reset();
		PlayerPrefs.SetInt(Tags.TagGuide, 200);
		PlayerPrefs.SetInt("isGuideCreateHero", 6);
		EngineHost.Start("MainGame");
		EngineHost.Frames(3);
		Assert.Empty(EngineHost.Exceptions);
	}
}

/// <summary>A player on one device (its own data folder and account) driving the program with play's commands.</summary>
sealed class TestPlayer : IDisposable
{
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
	public readonly string Account;
	PlayCommands play;

	/// <summary>A new device; account: the player's own on another device, else a new one.</summary>
	public TestPlayer(string account = null)
	{
		Account = account ?? "p" + Guid.NewGuid().ToString("N").Substring(0, 10);
		StartProgram();
	}

	public void Dispose()
	{
		TestGame.UseDataDir(null);
		if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
	}

	public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	public static string Label(string path) => GameObject.Find(path).GetComponent<UILabel>().text;

	/// <summary>A start of the program on this device (same data folder).</summary>
	public void StartProgram()
	{
		TestGame.UseDataDir(Dir);
		play = new PlayCommands(TextWriter.Null);
	}

	public void Run(params string[] commands)
	{
		foreach (string c in commands) play.Run(c);
	}

	/// <summary>Frames until done, at most 20 s of game time; no exception on the way.</summary>
	public void Until(Func<bool> done)
	{
		for (int i = 0; i < 600 && !done(); i++) Run("frames 1");
		Assert.Empty(EngineHost.Exceptions);
		Assert.True(done());
	}

	/// <summary>The title's start button, the account and password typed, the login panel's start button.</summary>
	public void LogIn() => Run("frames 1", "click BtnStart", "type LoginPanel(Clone)/nameinput " + Account,
		"type LoginPanel(Clone)/passinput pw", "click LoginPanel(Clone)/start");

	/// <summary>A new account logged in, the story skipped, until the main scene is up.</summary>
	public void NewPlayerIntoMainGame()
	{
		LogIn();
		Until(() => Scene == "Story");
		Run("click skip");
		Until(() => Scene == "MainGame");
	}

	/// <summary>Quits, then starts the program again into the main game (atTitle runs while the title is up).</summary>
	public void StartAgain(Action atTitle = null)
	{
		Run("quit");
		StartProgram();
		Run("frames 1");
		atTitle?.Invoke();
		Run("click BtnStart");
		Until(() => Scene == "MainGame");
		Run("frames 1");
	}

	/// <summary>A new player marked past the tutorial, started again into the main game, the day's sign-in closed.</summary>
	public void NewPlayerPastTheTutorial()
	{
		NewPlayerIntoMainGame();
		PlayerPrefs.SetInt(Tags.TagGuide, 18);
		StartAgain();
		Run("click SignTaskUIManager/close");
	}
}

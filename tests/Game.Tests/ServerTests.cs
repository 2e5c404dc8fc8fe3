/*
 * Runs the game's own request path (queued HttpEvents, HttpManager frames, JSON answers) against a
 * local game server that the StandIn fixture starts for the test class, on a port picked when the
 * module loads. Each test begins on a new save folder with the opening scene started. Pump drives
 * engine frames until a condition holds, then fails on any logged engine exception. Ask queues one
 * request and pumps until one of its three callbacks fills in the body, and First requires code
 * 200 and takes the first dataList entry. Folders made by NewDevice are kept in dirs and deleted
 * on Dispose, after the data folder is reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using DB;
using Microsoft.AspNetCore.Builder;
using MiniJSON;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's server calls (HttpEvent, HttpManager, the game's answer handlers) against the server stand-in,
/// started in this process on the port that GAME_SERVER names.
/// </summary>
[Collection("game data")]
public class ServerTests : IClassFixture<ServerTests.StandIn>, IDisposable
{
	/// <summary>Points GAME_SERVER at a free loopback port before any test can read URLCreate.</summary>
	[ModuleInitializer]
	internal static void PointGameAtStandIn()
	{
		// Binding to port 0 lets the operating system choose a free port; the listener is stopped
		// at once so the server can bind that port later.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// The constructor's assertion on URLCreate.CreateUser checks that the game built its URLs
		// from this variable.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + Port);
	}
	/// <summary>
	/// StandIn reads this to start the server on the same port the game was pointed at.
	/// </summary>
	static int Port;

	public sealed class StandIn : IDisposable
	{
		/// <summary>
		/// Each fixture gets its own SQLite file in the temp folder, so the accounts it holds start
		/// empty.
		/// </summary>
		readonly string file = Path.Combine(Path.GetTempPath(), "game-server-" + Guid.NewGuid().ToString("N") + ".sqlite");
		readonly WebApplication app;
		public StandIn() { app = GameServer.Program.Start(Port, file); }
		public void Dispose()
		{
			// Stopped synchronously because Dispose cannot await; the file is deleted only after
			// the server has stopped.
			app.StopAsync().GetAwaiter().GetResult();
			File.Delete(file);
		}
	}

	/// <summary>
	/// Newest first: NewDevice inserts at index 0, so dirs[0] is always the current device's
	/// folder.
	/// </summary>
	readonly List<string> dirs = new List<string>();

	public ServerTests()
	{
		Assert.Equal("http://127.0.0.1:" + Port + "/api/user/zombieLogin2.do", URLCreate.CreateUser);
		NewDevice();
	}

	public void Dispose()
	{
		// The data folder is reset before the folders are deleted, so the game no longer points
		// into them.
		TestGame.UseDataDir(null);
		foreach (string d in dirs) Directory.Delete(d, true);
	}

	[Fact]
	public void AWrongPasswordIsRefusedAndTheLoginPanelStays()
	{
		string account = Unique();
		// The new account's id must be at least 3000.
		Assert.True(NewAccount(account) >= 3000);
		// A GET query's values reach the server as they were sent.
		Assert.Equal(account + " &=é", JsonTools.ConvertJsonHttpPlayerRegister(First(Ask(URLCreate.CreateUser, Login(account + " &=é", "p w"), Http_Send_Enum.E_Get, -999))).loginName);
		// An existing account with a wrong password gets a code other than 200 and a non-empty
		// message.
		Dictionary<string, object> refusal = Ask(URLCreate.CreateUser, Login(account, "wrong"), Http_Send_Enum.E_Get, -999);
		Assert.NotEqual("200", refusal["code"].ToString());
		Assert.NotEmpty(refusal["message"].ToString());

		// Through the panel the same refusal keeps the mask up while waiting; once it drops, no
		// player was saved: userId stays 0 and the username is not the account.
		LoginPanel(account, "wrong").ClickStart();
		Assert.True(Openning.ShareInstance._mask.activeSelf);
		Pump(() => !Openning.ShareInstance._mask.activeSelf);
		Assert.Equal(0, Db.MHttpPlayerDB.GetFirst().userId);
		Assert.NotEqual(account, Db.MPlayerInfoDB.GetFirst().username);
	}

	[Fact]
	public void ASavedRecordComesBackOnTheNextLogin()
	{
		string account = Unique();
		LoginPanel(account, "pw").ClickStart();
		// The first login from the panel creates the account; Pump waits until a nonzero userId is
		// saved.
		Pump(() => Db.MHttpPlayerDB.GetFirst().userId != 0);
		HttpPlayer created = Db.MHttpPlayerDB.GetFirst();
		Assert.True(created.userId >= 3000);
		// A new account's display name is empty.
		Assert.Equal((account, "pw", ""), (created.loginName, created.password, created.name));

		// The main scene's part (GameManager.Awake), then the game's cloud save.
		TestGame.UseDataDir(dirs[0]);
		// dirs[0] is this device's save, and Tags.MHttpPlayer is what the save below is sent
		// under.
		Tags.MHttpPlayer = Db.MHttpPlayerDB.GetFirst();
		PlayerInfo info = GameManager.MGameData.MPlayerInfo;
		info.gateLevel = 7;
		// A coin value above the 64-bit range checks that the big number survives the trip through
		// the server as text.
		info.coin = new BigInteger("98765432109876543210", 10);
		Db.MPlayerInfoDB.Update(info);
		// Disabled components get no Unity frame updates, so HttpUpdate is called by hand to send
		// the save.
		MonoSingleton<GameInput>.ShareInstance.enabled = false;
		MonoSingleton<GameLogin3D>.ShareInstance.enabled = false;
		MonoSingleton<GameLogin3D>.ShareInstance.HttpUpdate();
		// Up to 50 frames, reading the server's record through a login each time until bigLayer
		// shows gate 7; each Record call pumps frames of its own.
		for (int i = 0; i < 50 && Record(account)["bigLayer"].ToString() != "7"; i++) EngineHost.Frame();

		// A second new device starts with an empty save, so the gate and coins seen after login
		// must come from the server.
		NewDevice();
		LoginPanel(account, "pw").ClickStart();
		Pump(() => Db.MPlayerInfoDB.GetFirst().gateLevel == 7);
		info = Db.MPlayerInfoDB.GetFirst();
		Assert.Equal(("98765432109876543210", account), (info.coin.ToString(), info.username));
		Assert.Equal(created.userId, Db.MHttpPlayerDB.GetFirst().userId);
	}

	[Fact]
	public void RanksFollowSavedFloorsAndAFinishedPk()
	{
		string tag = Unique();
		int[] ids = new int[3];
		MonoSingleton<GameLogin3D>.ShareInstance.enabled = false;
		for (int i = 0; i < 3; i++)
		{
			ids[i] = NewAccount(tag + i);
			// The game's own form for this account, with floorNum added: 900, 901 and 902 for the
			// three accounts.
			Dictionary<string, string> save = MonoSingleton<GameLogin3D>.ShareInstance.CreateRegisterHttpPlayer(tag + i, "pw");
			save.Add("floorNum", (900 + i).ToString());
			Assert.Equal("200", Ask(URLCreate.SaveRankLevel, save, Http_Send_Enum.E_Post, ids[i])["code"].ToString());
		}
		Dictionary<string, object> floors = Ask(URLCreate.RankList, new Dictionary<string, string> { { "page.currentPage", "1" }, { "page.showCount", "200" } }, Http_Send_Enum.E_Post, ids[0]);
		Assert.Equal("3", floors["pk_id"].ToString());
		List<object> list = (List<object>)floors["dataList"];
		// Higher floors rank first, so the list begins with tag+2, then tag+1, then tag+0.
		for (int i = 0; i < 3; i++) Assert.Equal(tag + (2 - i), ((Dictionary<string, object>)list[i])["name"]);

		HttpPlayer opponent = JsonTools.ConvertJsonHttpPlayerLogin(First(Ask(URLCreate.ReadyPK, new Dictionary<string, string>(), Http_Send_Enum.E_Post, ids[0])));
		// ReadyPK must match the first account with another player.
		Assert.NotEqual(ids[0], opponent.userId);
		Dictionary<string, string> result = new Dictionary<string, string> { { "userId", ids[0].ToString() }, { "isWin", "1" } };
		Dictionary<string, object> over = Ask(URLCreate.OverPK, result, Http_Send_Enum.E_Post, ids[0]);
		// After a win the third comma-separated field of pk_id is 20, the point total read back
		// below; a second OverPK for the same match is refused.
		Assert.Equal("20", over["pk_id"].ToString().Split(',')[2]);
		Assert.NotEqual("200", Ask(URLCreate.OverPK, result, Http_Send_Enum.E_Post, ids[0])["code"].ToString());

		HttpRankPlayer rank = JsonTools.ConvertJsonHttpRankPlayer(First(Ask(URLCreate.GetRankUrl, new Dictionary<string, string>(), Http_Send_Enum.E_Get, ids[0])));
		// One won match gives rank and sub-rank level 1, 20 points, one win and rank id 1, and
		// Top3 lists this account first.
		Assert.Equal((1, 1, 20, 1, 1), (rank.rankLv, rank.srankLv, rank.point, rank.win, rank.rankId));
		Assert.Equal(ids[0], JsonTools.ConvertJsonHttpPlayerLogin(First(Ask(URLCreate.Top3, new Dictionary<string, string>(), Http_Send_Enum.E_Post, ids[0]))).userId);
	}

	[Fact]
	public void ARequestThatTimesOutIsNotAlsoReportedAsAnError()
	{
		// This listener never reads or answers, so the request to it can only time out.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		List<string> calls = new List<string>();
		MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(new HttpEvent("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/", new Dictionary<string, string>(),
			Http_Send_Enum.E_Post, (h, text) => calls.Add("answer"), h => calls.Add("timeout"), h => calls.Add("error"), -999, 1));
		// Frames until the first callback arrives, at most 300.
		for (int i = 0; i < 300 && calls.Count == 0; i++) EngineHost.Frame();
		// Stopping the listener closes the pending connection; the later frames give any error
		// callback from that time to arrive, and the list must hold the timeout alone.
		silent.Stop();
		for (int i = 0; i < 40; i++) { EngineHost.Frame(); Thread.Sleep(25); }
		Assert.Equal(new[] { "timeout" }, calls);
	}

	// ---- helpers ----

	static DBManager Db => DBManager.ShareInstance;

	/// <summary>
	/// Ten hex digits of a new Guid behind a letter keep account names distinct among tests that
	/// share one server database.
	/// </summary>
	static string Unique() => "p" + Guid.NewGuid().ToString("N").Substring(0, 10);

	static Dictionary<string, string> Login(string account, string password) =>
		new Dictionary<string, string> { { "loginName", account }, { "password", password } };

	/// <summary>One request through HttpEvent and HttpManager, as the game queues it; the answer as the game parses it.</summary>
	static Dictionary<string, object> Ask(string url, Dictionary<string, string> form, Http_Send_Enum send, int userId)
	{
		string body = null;
		// Whichever callback runs first sets body; "timeout" and "error" are not JSON objects, so
		// the as cast then returns null.
		MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(new HttpEvent(url, form, send, (h, text) => body = text, h => body = "timeout", h => body = "error", userId, 1));
		Pump(() => body != null);
		return Json.Deserialize(body) as Dictionary<string, object>;
	}

	static Dictionary<string, object> First(Dictionary<string, object> answer)
	{
		Assert.Equal("200", answer["code"].ToString());
		// Throws if dataList is missing or empty, so callers may rely on at least one entry.
		return (Dictionary<string, object>)((List<object>)answer["dataList"])[0];
	}

	internal static int NewAccount(string account) => JsonTools.ConvertJsonHttpPlayerRegister(First(Ask(URLCreate.CreateUser, Login(account, "pw"), Http_Send_Enum.E_Get, -999))).userId;

	/// <summary>
	/// Logging in with password pw returns the stored record, which is how tests read what the
	/// server saved.
	/// </summary>
	internal static Dictionary<string, object> Record(string account) => First(Ask(URLCreate.CreateUser, Login(account, "pw"), Http_Send_Enum.E_Get, -999));

	/// <summary>Frames at about real time (the game's requests time out after 8 s of frames) until done.</summary>
	static void Pump(Func<bool> done)
	{
		// At most 200 frames with 25 ms sleeps, about 5 s; engine exceptions fail the test before
		// done is checked.
		for (int i = 0; i < 200 && !done(); i++)
		{
			EngineHost.Frame();
			Thread.Sleep(25);
		}
		Assert.Empty(EngineHost.Exceptions);
		Assert.True(done());
	}

	/// <summary>The login panel as its prefab holds it: two inputs bound to "nameinput" and "passinput".</summary>
	static LoginPanelCtrl LoginPanel(string account, string password)
	{
		// Built in code, each UIInput's value is bound under the key the panel uses for it.
		LoginPanelCtrl panel = new GameObject("LoginPanel").AddComponent<LoginPanelCtrl>();
		foreach ((string key, string value) in new[] { ("nameinput", account), ("passinput", password) })
		{
			UIInput input = new GameObject(key).AddComponent<UIInput>();
			input.value = value;
			panel.onSceneItems.Add(new BaseUI.MyDictionay(key, new PropertyReference { target = input, name = "value" }));
		}
		return panel;
	}

	/// <summary>A fresh save in a new folder, started as the first scene starts it.</summary>
	void NewDevice()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
		dirs.Insert(0, dir);
		TestGame.UseDataDir(dir);
		TestGame.StartOpenning();
	}
}

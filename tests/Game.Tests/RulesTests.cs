/*
 * Checks the state rules of BaseModule, BaseUI and UIManager with small subclasses that record
 * each hook. Module logs its register, load, unregister and release calls and each new state.
 * Panel counts LoadData and OnRelease calls. The tests drive them through Load and Release, or
 * Build and Release, with EngineHost frames run between steps.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The state rules that every panel and module rests on: BaseModule, BaseUI and UIManager's bookkeeping.
/// </summary>
[Collection("game data")]
public class RulesTests
{
	/// <summary>
	/// Each override appends its hook's name, so both the order and the count of calls can be
	/// checked.
	/// </summary>
	class Module : BaseModule
	{
		public List<string> calls = new List<string>();
		protected override void Register() { calls.Add("register"); }
		protected override void OnLoad() { calls.Add("load"); }
		protected override void UnRegister() { calls.Add("unregister"); }
		protected override void OnRelease() { calls.Add("release"); }
		public List<UIDefine.UI_State_Enum> states = new List<UIDefine.UI_State_Enum>();
		protected override void StateChangeHandler(UIDefine.UI_State_Enum oldState, UIDefine.UI_State_Enum newState) { states.Add(newState); }
	}

	class Panel : BaseUI
	{
		public int loads, releases;
		protected override void LoadData(params object[] objs) { loads++; }
		protected override void OnRelease() { releases++; }
	}

	[Fact]
	public void AModuleLoadsAndReleasesOnceAndRegistersOnlyWhenAuto()
	{
		Module m = new Module();
		// With the default register type, setting AutoRegister to true reads back false; only
		// E_NotAuto lets the setting take.
		m.AutoRegister = true;
		Assert.False(m.AutoRegister);
		m._registerType = UIDefine.Register_Type_Enum.E_NotAuto;
		m.AutoRegister = true;
		// The second Load does nothing. After Load with AutoRegister on, the module is registered
		// and in E_Ready.
		m.Load();
		m.Load();
		Assert.Equal(UIDefine.UI_State_Enum.E_Ready, m.UIState);
		Assert.True(m.HaveRegister);
		// Turning AutoRegister off does not unregister a module that is already registered.
		m.AutoRegister = false;
		Assert.True(m.HaveRegister);
		// Two Release calls give one unregister and one release. Afterwards the module is in
		// E_Close and AutoRegister reads true, and a later Load adds no calls.
		m.Release();
		m.Release();
		Assert.Equal(new[] { "register", "load", "unregister", "release" }, m.calls);
		Assert.Equal(UIDefine.UI_State_Enum.E_Close, m.UIState);
		Assert.True(m.AutoRegister);
		m.Load();
		Assert.Equal(4, m.calls.Count);

		// With AutoRegister never set, only load and release run, and the states pass through
		// E_Load, E_Ready, E_Disable and E_Close in that order.
		Module quiet = new Module();
		quiet.Load();
		quiet.Release();
		Assert.Equal(new[] { "load", "release" }, quiet.calls);
		Assert.Equal(new[] { UIDefine.UI_State_Enum.E_Load, UIDefine.UI_State_Enum.E_Ready,
			UIDefine.UI_State_Enum.E_Disable, UIDefine.UI_State_Enum.E_Close }, quiet.states);
	}

	[Fact]
	public void APanelLoadsItsDataAFrameAfterBuildUnlessReleasedFirst()
	{
		// A new Panel starts in E_Init and Build moves it to E_Load. Within two frames LoadData
		// runs once and the panel reaches E_Ready.
		EngineHost.Reset();
		Panel p = new GameObject("panel").AddComponent<Panel>();
		Assert.Equal(UIDefine.UI_State_Enum.E_Init, p.UIState);
		p.Build();
		Assert.Equal(UIDefine.UI_State_Enum.E_Load, p.UIState);
		EngineHost.Frames(2);
		Assert.Equal(UIDefine.UI_State_Enum.E_Ready, p.UIState);
		Assert.Equal(1, p.loads);
		List<UIDefine.UI_State_Enum> seen = new List<UIDefine.UI_State_Enum>();
		// A handler added while the panel is ready sees E_Close and then E_None from a single
		// Release. The second Release adds nothing, and one frame later Unity's == null reports
		// the object as destroyed.
		p._uiChangeState += (o, before, after) => seen.Add(after);
		p.Release();
		p.Release();
		Assert.Equal(1, p.releases);
		Assert.Equal(new[] { UIDefine.UI_State_Enum.E_Close, UIDefine.UI_State_Enum.E_None }, seen);
		EngineHost.Frame();
		Assert.True(p == null);

		// A panel released before its data frame never runs LoadData.
		Panel early = new GameObject("early").AddComponent<Panel>();
		early.Build();
		early.Release();
		EngineHost.Frames(2);
		Assert.Equal(0, early.loads);
		// The indexer throws System.Exception for a name it does not hold.
		Assert.Throws<System.Exception>(() => early["missing"]);
	}
}

[Collection("game data")]
public class UIManagerTests
{
	[Fact]
	public void APanelIsKeptOnceWhileOpenAndForgottenWhenClosed()
	{
		EngineHost.Reset();
		// An empty "UI Root" object for the popup to be placed under.
		new GameObject("UI Root");
		GameObject info = InfoPopupPanelCtrl.CreateSelf("title", "text");
		UIManager ui = Singleton<UIManager>.ShareInstance;
		Assert.Same(info, ui.GetGameObjectByUIType(UIDefine.UI_Type_Enum.E_InfoPopup));
		Assert.Equal("text", info.transform.Find("desc").GetComponent<UILabel>().text);
		// Opening the same type again must not add a second child under UI Root.
		ui.OpenUI(UIDefine.UI_Type_Enum.E_InfoPopup, false);
		EngineHost.Frame();
		Assert.Single(GameObject.Find("UI Root").transform.Cast<Transform>());
		// The close click removes the popup from UIManager at once, and the object is destroyed by
		// the next frame.
		UICamera.Click(info.transform.Find("close").gameObject);
		Assert.Null(ui.GetGameObjectByUIType(UIDefine.UI_Type_Enum.E_InfoPopup));
		EngineHost.Frame();
		Assert.True(info == null);
	}
}

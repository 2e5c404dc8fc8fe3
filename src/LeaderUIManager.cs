/*
 * Builds one LeaderCtrl row per StLeaderSkill entry and keeps the rows and totals current through
 * messages. A currency change refreshes the coin figures at once, while level changes only raise a
 * flag that OnUpdate clears before refreshing dps, coins and every row. Picking a batch size goes
 * through MCurrentUpgradeType, which passes the size on to the game data, updates the label and
 * select marker, and slides the size picker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Leader tab of the bottom bar: one LeaderCtrl row per leader skill entry (id 1 the leader's
/// level-up, 2 to 7 the skills, 8 the rebirth), the buy x1/x10/x100/max choice and the leader dps.
/// </summary>
public class LeaderUIManager : BaseUI
{
	/// <summary>
	/// Set in OnAwake and read through ShareInstance.
	/// </summary>
	private static LeaderUIManager _instance = null;

	/// <summary>
	/// One to Max map to children 0 to 3 of "upgradebtngrid" through (int)type - 1; Nothing has no
	/// button and no case in OnUpgradeTypeChange.
	/// </summary>
	public enum UpgradeType
	{
		Nothing = 0,
		One = 1,
		Ten = 2,
		Hundred = 3,
		Max = 4,
	}
	public UpgradeType currentUpgradeType;
	public List<LeaderCtrl> leaderList = new List<LeaderCtrl>();
	public GameObject _lastHand;

	private Action onUpdateSkillLevel;
	private UIGrid _grid;
	private UIPanel panel;
	/// <summary>
	/// Flips on each ShowUpgradeButton call, so the picker alternates between shown and hidden.
	/// </summary>
	private bool upgradeButtonHasShown;
	private bool needUpdate;

	public static LeaderUIManager ShareInstance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// The setter first applies the size, then slides the picker, so every choice also moves the
	/// picker.
	/// </summary>
	public LeaderUIManager.UpgradeType MCurrentUpgradeType
	{
		get { return currentUpgradeType; }

		set
		{
			currentUpgradeType = value;
			OnUpgradeTypeChange();
			ShowUpgradeButton();
		}
	}

	public static GameObject ShowLeaderUI(GameObject parent, Action _onUpdateSkillLevel)
	{
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/LeaderUIPanel"));
		LeaderUIManager leader = go.GetComponent<LeaderUIManager>();
		leader.gameObject.name = "LeaderPanel";
		leader.onUpdateSkillLevel = _onUpdateSkillLevel;
		leader.InitUI();

		return leader.gameObject;
	}

	private void InitUI()
	{
		_grid = this["leadergrid"].target.gameObject.GetComponent<UIGrid>();
		List<StLeaderSkill> skills = MonoSingleton<DBManager>.ShareInstance.MStLeaderSkillDB.GetAll();
		for (int i = 0; i < skills.Count; i++)
		{
			// Rows are added in the order GetAll returns, and ShowHand and HideHand index them in
			// that order.
			GameObject leaderObj = LeaderCtrl.ShowLeader(_grid.gameObject, onUpdateSkillLevel, skills[i].id);
			leaderList.Add(leaderObj.GetComponent<LeaderCtrl>());
		}
		_grid.Reposition();
		// The last row is the rebirth row; its hand is the guide's last pointer.
		_lastHand = leaderList[leaderList.Count - 1]._hand;
		panel = this["panel"].target.GetComponent<UIPanel>();
		UIState = UIDefine.UI_State_Enum.E_Ready;

		ShowLeaderLevel();
		UpdateDpsSelf();
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		_instance = this;

		// The three level messages share MessageLevelChange; OnRelease removes the same four
		// listeners.
		Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_Currency_Change.ToString(), MessageCurrencyChange);
		Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_LeaderSkillLevelUp.ToString(), MessageLevelChange);
		Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_FarmerUILevelChange.ToString(), MessageLevelChange);
		Singleton<MessageManager>.ShareInstance.AddListener(UIDefine.Message_Type_Enum.E_FarmerLevelUpdate.ToString(), MessageLevelChange);
	}

	protected override void OnRelease()
	{
		base.OnRelease();

		Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_Currency_Change.ToString(), MessageCurrencyChange);
		Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_LeaderSkillLevelUp.ToString(), MessageLevelChange);
		Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_FarmerUILevelChange.ToString(), MessageLevelChange);
		Singleton<MessageManager>.ShareInstance.RemoveListener(UIDefine.Message_Type_Enum.E_FarmerLevelUpdate.ToString(), MessageLevelChange);
	}

	public void MessageCurrencyChange(MessageInfo mess)
	{
		// Coin changes that arrive while the tab is inactive are not shown by this handler.
		if (this.gameObject.activeSelf == true)
		{
			UpdateCoinSelf();
		}
	}

	/// <summary>
	/// The rows are refreshed on the next frame: a row reloads its level only after its click has run.
	/// </summary>
	public void MessageLevelChange(MessageInfo mess)
	{
		needUpdate = true;
	}

	protected override void OnUpdate(float at)
	{
		base.OnUpdate(at);
		if (needUpdate)
		{
			// The flag is cleared first, so several level messages in one frame give a single
			// refresh.
			needUpdate = false;
			UpdateDpsSelf();
		}
	}

	public void ShowLeaderLevel()
	{
		// When the batch size equals MaxCountUI the label shows the max text; otherwise the number
		// follows, so 10 gives "购买x10".
		if (MonoSingleton<BoardData>.ShareInstance.skillChangeLv == MonoSingleton<BoardData>.ShareInstance.MaxCountUI)
		{
			this["currentupgradetype"].Set("购买最大");
		}
		else
		{
			this["currentupgradetype"].Set("购买x" + MonoSingleton<BoardData>.ShareInstance.skillChangeLv);
		}
	}

	public void ShowHand(int index)
	{
		leaderList[index].ShowHand(true);
	}

	public void HideHand(int index)
	{
		leaderList[index].ShowHand(false);
	}

	public void ShowLastHand()
	{
		_lastHand.SetActive(true);
	}

	public void ShowUpgradeButton()
	{
		TweenPosition pos = UITweener.Begin<TweenPosition>(this["upgradepopup"].target.gameObject, 0.15f);
		pos.from = this["upgradepopup"].target.transform.localPosition;
		// The first call slides the picker to the origin and the next to x 800.
		pos.to = upgradeButtonHasShown ? new Vector3(800, 0, 0) : Vector3.zero;
		pos.SetOnFinished(new EventDelegate(delegate ()
		{
			// The tween component is removed once it finishes.
			UnityEngine.Object.Destroy(pos);
		}));

		upgradeButtonHasShown = !upgradeButtonHasShown;
	}

	public void ChangeUpgradeType(string type)
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		MCurrentUpgradeType = (UpgradeType)(int.Parse(type));
	}

	private void OnUpgradeTypeChange()
	{
		// ChangeHeroUILevel also moves the hero tab's choice to the same batch size.
		switch (MCurrentUpgradeType)
		{
			case UpgradeType.One:
				GameManager.MGameData.ChangeHeroUILevel(1);
				break;
			case UpgradeType.Ten:
				GameManager.MGameData.ChangeHeroUILevel(10);
				break;
			case UpgradeType.Hundred:
				GameManager.MGameData.ChangeHeroUILevel(100);
				break;
			case UpgradeType.Max:
				// Max passes MaxCountUI, the same value ShowLeaderLevel tests for its max label.
				GameManager.MGameData.ChangeHeroUILevel(MonoSingleton<BoardData>.ShareInstance.MaxCountUI);
				break;
		}
		ShowLeaderLevel();
		// The marker moves to the chosen button, so Ten puts it on child 1.
		this["select"].Set(this["upgradebtngrid"].target.transform.GetChild((int)MCurrentUpgradeType - 1).localPosition);
	}

	/// <summary>
	/// The leader's dps is the tap damage; the rows refresh their levels, prices and buttons.
	/// </summary>
	public void UpdateDpsSelf()
	{
		this["dps"].Set(MonoSingleton<GameInput>.ShareInstance._tempClickValue.ToHeString());
		UpdateCoinSelf();
		for (int i = 0; i < leaderList.Count; i++)
		{
			leaderList[i].UpdateDpsSelf();
		}
	}

	public void UpdateCoinSelf()
	{
		// The coin is turned into a decimal string before BigNumber parses it, so 1500 becomes
		// "1500.0".
		this["goldNum"].Set(new BigNumber(GameManager.MGameData.MPlayerInfo.coin + ".0").ToHeString());
		for (int i = 0; i < leaderList.Count; i++)
		{
			leaderList[i].UpdateCoinSelf();
		}
	}

	public void UpdateUIPanelClipSize(bool full)
	{
		// The clip size is handled by the hero tab's helper with this tab's panel and grid.
		HeroUIManager.UpdateUIPanelClipSize(panel, _grid, full);
	}

	public void DisableSpring()
	{
		panel.GetComponent<UIScrollView>().DisableSpring();
	}
}

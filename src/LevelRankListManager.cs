/*
 * Shows a ranking panel with reward tiers and a player list, and lets the player claim the reward
 * for their own rank. On opening, it posts two requests: one for reward tiers and one for the
 * ranking. It parses the JSON replies into RankRewardData and RankPlayerData lists and fills two
 * grids with prefab items. Each reply with code "200" raises _isReady, and the claim button only
 * sends the gift request once both have arrived. When the gift reply succeeds, it picks the tier
 * holding the player's rank and adds the first positive reward count to local player data.
 * OnUpdate runs a countdown from server time to the tier end date, and a timeout or error on any
 * request closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MiniJSON;

public class LevelRankListManager : BaseUI
{
	/// <summary>
	/// Counts successful replies to requests 1 and 2; ClickGetReward needs it to equal 2, so a
	/// non-"200" reply leaves claiming blocked.
	/// </summary>
	int _isReady = 0;
	List<RankRewardData> _rewards = new List<RankRewardData>();
	List<RankPlayerData> _players = new List<RankPlayerData>();
	/// <summary>
	/// The player's own rank, taken from the ranking reply's "pk_id" and matched against tier
	/// ranges by GetRewardLevel.
	/// </summary>
	int _selfLevel = 0;
	/// <summary>
	/// Set only when the reward reply contains a "date" entry; until then OnUpdate leaves the
	/// countdown text alone.
	/// </summary>
	bool _needTime = false;
	DateTime _endTime;
	/// <summary>
	/// A clock started at the server's system time and advanced by frame time in OnUpdate, so the
	/// countdown does not read the device clock.
	/// </summary>
	DateTime _tempTime;
	/// <summary>
	/// Row colours for ranks 1, 2, 3 and every lower rank; public so they can be assigned outside
	/// the code.
	/// </summary>
	public Color _color1;
	public Color _color2;
	public Color _color3;
	public Color _color4;
	UIGrid _grid;
	UIGrid _rewardGrid;
	public static void CreateSelf()
	{
		Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_RankList, false);
	}
	protected override void OnAwake()
	{
		base.OnAwake();
		InitUI();
	}
	protected override void OnRelease()
	{
		base.OnRelease();
		// Undoes the flag set in InitUI.
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
	}
	void InitUI()
	{
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		_grid = this["grid"].target.gameObject.GetComponent<UIGrid>();
		_rewardGrid = this["rewardgrid"].target.gameObject.GetComponent<UIGrid>();
		Dictionary<string, string> dic1 = new Dictionary<string, string>();
		// All three requests share the same callbacks; the last argument is the handler id that
		// HttpAction switches on, here 1 for reward tiers.
		HttpEvent ev1 = new HttpEvent(URLCreate.Reward2, dic1, Http_Send_Enum.E_Post, HttpAction, HttpTimeOutAction, HttpErrorAction, Tags.MHttpPlayer.userId, 1);
		MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(ev1);

		Dictionary<string, string> dic2 = new Dictionary<string, string>();
		dic2.Add("page.currentPage", "1");
		// Only the first page of up to 200 entries is requested, so lower ranks never appear in
		// the list.
		dic2.Add("page.showCount", "200");
		HttpEvent ev2 = new HttpEvent(URLCreate.RankList, dic2, Http_Send_Enum.E_Post, HttpAction, HttpTimeOutAction, HttpErrorAction, Tags.MHttpPlayer.userId, 2);
		MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(ev2);
	}
	/// <summary>
	/// Handler 1 parses tiers, 2 parses the ranking, 3 handles the claim reply. Replies 1 and 2 may
	/// arrive in either order, because each branch touches only its own list.
	/// </summary>
	void HttpAction(int handlerId, string str)
	{
		if (handlerId == 1)
		{
			Dictionary<string, object> retDic = Json.Deserialize(str) as Dictionary<string, object>;
			string code = retDic["code"].ToString();
			if (code.Equals("200"))
			{
				// Each entry is either the "date" entry holding the end time or one reward tier.
				List<object> dataArray = retDic["dataList"] as List<object>;
				for (int i = 0; i < dataArray.Count; i++)
                {
					Dictionary<string, object> item = dataArray[i] as Dictionary<string, object>;

					string valueName = item["valueName"].ToString();
					if (valueName.Equals("date"))
					{
						DateTime temp = Convert.ToDateTime(Tags.MHttpPlayer.systemTime);
						DateTime endTime = DateTime.Parse(item["displayRef"].ToString());
						_endTime = endTime;
						_tempTime = temp;
						_needTime = true;
                    } 
					else
					{
						string description = item["description"].ToString();
						string displayRef = item["displayRef"].ToString();

						// displayRef must hold seven comma-separated integers in the order
						// crystal, diamond, dysuit, equip, soul, hero, skl; fewer parts or
						// non-numbers throw.
						string[] temp1 = displayRef.Split(',');
						int crystal = int.Parse(temp1[0]);
						int diamond = int.Parse(temp1[1]);
						int dysuit = int.Parse(temp1[2]);
						int equip = int.Parse(temp1[3]);
						int soul = int.Parse(temp1[4]);
						int hero = int.Parse(temp1[5]);
						int skl = int.Parse(temp1[6]);

						int minNum = -1;
						int maxNum = -1;
						// valueName is a range or a single rank: "4-10" gives min 4 and max 10,
						// while "1" gives min -1 and max 1, and -1 marks an exact-rank tier for
						// GetRewardLevel.
						if (valueName.Contains("-"))
						{
							string[] temp = valueName.Split('-');
							minNum = int.Parse(temp[0]);
							maxNum = int.Parse(temp[1]);
						}
						else
						{
							minNum = -1;
							maxNum = int.Parse(valueName);
						}
						RankRewardData data = new RankRewardData(minNum, maxNum, displayRef, description);
						_rewards.Add(data);
					}
                }
				ShowRewards();
				_isReady += 1;
			}
		} else if (handlerId == 2)
        {
			Dictionary<string, object> retDic = Json.Deserialize(str) as Dictionary<string, object>;
			string code = retDic["code"].ToString();
			if (code.Equals("200"))
			{
				// The reply carries the caller's own rank in "pk_id" alongside the list.
				_selfLevel = int.Parse(retDic["pk_id"].ToString());
				this["selfIndex"].Set("我的排名:" + _selfLevel.ToString());
				List<object> array = retDic["dataList"] as List<object>;
				for (int i = 0; i < array.Count; i++)
                {
					Dictionary<string, object> item = array[i] as Dictionary<string, object>;

					// headId and name are optional and default to "0" and empty; the remaining
					// keys are required and a missing one throws.
					string headId = item.ContainsKey("headId") ? item["headId"].ToString() : "0";
					string name = item.ContainsKey("name") ? item["name"].ToString() : string.Empty;
					int layerNum = int.Parse(item["layerNum"].ToString());
					int point = int.Parse(item["artifactPoint"].ToString());
					string heroLevel = item["heroLevel"].ToString();
					string heroDps = item["heroDps"].ToString();
					string leadDps = item["leadDps"].ToString();
					RankPlayerData data = new RankPlayerData(headId, name, layerNum, 
				                                            point, heroLevel, heroDps, leadDps);
					_players.Add(data);
				}
				ShowPlayers();
				// As in the reward branch, only a "200" reply counts towards enabling the claim.
				_isReady += 1;
			}
		} else if (handlerId == 3)
        {
			// Hides the mask shown by ClickGetReward before parsing, so it is gone whatever the
			// reply says.
			SingleMaskManager.ShareInstance.Hide();
			Dictionary<string, object> retDic = Json.Deserialize(str) as Dictionary<string, object>;
			string code = retDic["code"].ToString();
			if (code.Equals("200"))
			{
				// The server only confirms the claim; the tier and amounts are chosen locally from
				// _selfLevel and the loaded tiers.
				RankRewardData reward = GetRewardLevel();
				if (reward == null)
				{
					InfoPopupPanelCtrl.CreateSelf("提示", "不符合领取条件!");
					return;
				}
				string[] temp1 = reward._displayRef.Split(',');
				int crystal = int.Parse(temp1[0]);
				int diamond = int.Parse(temp1[1]);
				int dysuit = int.Parse(temp1[2]);
				int equip = int.Parse(temp1[3]);
				int soul = int.Parse(temp1[4]);
				int hero = int.Parse(temp1[5]);
				int skl = int.Parse(temp1[6]);

				// description holds seven ids in the same order as displayRef; only the dysuit,
				// equip and hero ids are passed on, the rest use 0.
				string[] temp2 = reward._description.Split(',');
				int crystalId = int.Parse(temp2[0]);
				int diamondId = int.Parse(temp2[1]);
				int dysuitId = int.Parse(temp2[2]);
				int equipId = int.Parse(temp2[3]);
				int soulId = int.Parse(temp2[4]);
				int heroId = int.Parse(temp2[5]);
				int sklId = int.Parse(temp2[6]);

				// Only the first positive count in this order is granted: displayRef
				// "0,50,0,2,0,0,0" grants 50 diamonds and not the two equipment.
				if (crystal > 0)
				{
					GetReward(1, 0, crystal);
				} else if (diamond > 0)
				{
					GetReward(2, 0, diamond);
				} else if (dysuit > 0)
				{
					GetReward(3, dysuitId, dysuit);
				} else if (equip > 0)
				{
					GetReward(4, equipId, equip);
				} else if (soul > 0)
				{
					GetReward(5, 0, soul);
				} else if (hero > 0)
				{
					GetReward(6, heroId, hero);
				} else if (skl > 0)
				{
					GetReward(7, 0, skl);
				}
				InfoPopupPanelCtrl.CreateSelf("提示", "领取成功");
				// Hiding the button stops a second claim from this panel.
				this["btn"].target.gameObject.SetActive(false);
			}
			else
			{
				InfoPopupPanelCtrl.CreateSelf("提示", retDic["message"].ToString());
			}
		}
	}
	/// <summary>
	/// handlerId is ignored, so a timeout on any of the three requests resets the flag, hides the
	/// mask and closes the panel.
	/// </summary>
	void HttpTimeOutAction(int handlerId)
	{
		DebugEx.Log("网络超时!");
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		SingleMaskManager.ShareInstance.Hide();
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_RankList);
	}
	/// <summary>
	/// Same handling as a timeout.
	/// </summary>
	void HttpErrorAction(int handlerId)
	{
		DebugEx.Log("网络错误!");
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		SingleMaskManager.ShareInstance.Hide();
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_RankList);
	}
	public void ClickClose()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_RankList);
	}
	public void ClickGetReward()
	{
		// Returns silently, without the click sound, until both lists have loaded.
		if (_isReady != 2)
			return;

		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		// The mask stays up until handler 3, the timeout or the error callback hides it.
		SingleMaskManager.ShareInstance.Show();
		Dictionary<string, string> dic1 = new Dictionary<string, string>();
		HttpEvent ev1 = new HttpEvent(URLCreate.GetRankGift, dic1, Http_Send_Enum.E_Post, HttpAction, HttpTimeOutAction, HttpErrorAction, Tags.MHttpPlayer.userId, 3);
		MonoSingleton<HttpManager>.ShareInstance.AddHttpEvent(ev1);
	}
	protected override void OnUpdate(float deltaTime)
	{
		if (_needTime)
		{
			// Shows end time minus the simulated clock. With 1 day, 2 h, 3 min and 4 s left, the
			// text reads "1天 2:3:4", because the parts are not zero-padded.
			if (_tempTime.CompareTo(_endTime) < 0)
			{
	            TimeSpan ts = new System.TimeSpan(_tempTime.Ticks);
	            TimeSpan ts2 = new System.TimeSpan(_endTime.Ticks);
	            TimeSpan t3 = ts2.Subtract(ts).Duration();
				this["timeStr"].Set(t3.Days.ToString() + "天 " + t3.Hours.ToString() + ":" + t3.Minutes.ToString() + ":" + t3.Seconds.ToString());
				// Advancing by deltaTime each frame keeps the simulated clock in step with play
				// time; once it passes the end, the text is fixed at "00:00:00".
				_tempTime = _tempTime.AddSeconds(deltaTime);
			}
			else
			{
				this["timeStr"].Set("00:00:00");
			}
		}
	}
	void ShowRewards()
	{
		for (int i = 0; i < _rewards.Count; i++)
        {
			RankRewardData data = _rewards[i];
			// Loads the item prefab and adds one child per tier before a single Reposition lays
			// them out.
			GameObject item = Singleton<ResourceManager>.ShareInstance.LoadSync("UI/MainGame/RankRewardItem") as GameObject;
			GameObject obj = NGUITools.AddChild(_rewardGrid.gameObject, item);
			RankRewardItem itemObj = obj.GetComponent<RankRewardItem>();
			itemObj.BuildSelf(data);
		}
		_rewardGrid.Reposition();
	}
	void ShowPlayers()
	{
		for (int i = 0; i < _players.Count; i++)
		{
			RankPlayerData data = _players[i];
			GameObject item = Singleton<ResourceManager>.ShareInstance.LoadSync("UI/MainGame/RankListItem") as GameObject;
			GameObject obj = NGUITools.AddChild(_grid.gameObject, item);
			RankListItem itemObj = obj.GetComponent<RankListItem>();
			Color color = Color.blue;
			// i+1 is the displayed rank: index 0 shows rank 1 in _color1, and index 3 or later
			// uses _color4. The initial blue is always overwritten.
			if (i + 1 == 1)
			{
				color = _color1;
			} else if (i + 1 == 2)
			{
				color = _color2;
			} else if (i + 1 == 3)
			{
				color = _color3;
			}
			else
			{
				color = _color4;
			}
			itemObj.BuildSelf(i+1, data, color);
		}
		_grid.Reposition();
	}

	/// <summary>
	/// Returns the first tier, in reply order, that contains _selfLevel, or null when none does.
	/// Exact tiers (min -1) match only rank == max, and range tiers include both ends, so rank 7
	/// matches "4-10".
	/// </summary>
	public RankRewardData GetRewardLevel()
	{
		RankRewardData ret = null;
		for (int i = 0; i < _rewards.Count; i++)
        {
			RankRewardData data = _rewards[i];
			if (data._minLevel == -1)
			{
				if (_selfLevel == data._maxLevel)
				{
					ret = data;
					break;
				}
			}
			else if (_selfLevel >= data._minLevel && _selfLevel <= data._maxLevel)
			{
				ret = data;
				break;
			}
        }
		return ret;
	}
	/// <summary>
	/// signType picks the resource, signId the item for the types that store records, and signCount
	/// the amount added. Stored records are updated when found and inserted otherwise.
	/// </summary>
	void GetReward(int signType, int signId, int signCount)
	{
		switch (signType)
		{
			case 1:
				// Passes the new coin total rather than the increment, with -1 in the diamond
				// slot.
				GameManager.MGameData.UpdateCoinOrDiamond(GameManager.MGameData.MPlayerInfo.coin + signCount, -1);
				break;
			case 2:
				GameManager.MGameData.UpdateCoinOrDiamond(-1, GameManager.MGameData.MPlayerInfo.diamond + signCount);
				break;
			case 3: //DyMaterial
				DyMaterial material = MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.GetDyMaterialByStID(signId);
				if (material == null)
				{
					material = new DyMaterial();
					material.st_id = signId;
					material.num = signCount;
					MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Insert(material);
					
				}
				else
				{
					material.num += signCount;
					MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Update(material);
				}
				break;
			case 4:  //DyEquipment
				DyEquipment equip = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetDyEquipmentByStID(signId);
				if (equip == null)
				{
					equip = new DyEquipment();
					equip.st_id = signId;
					equip.level = 1;
					equip.count = signCount;
					equip.isequiped = false;
					MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Insert(equip);
				}
				else
				{
					// An existing record at level 0 is raised to level 1 when copies are added.
					if (equip.level == 0)
					{
						equip.level = 1;
					}
					equip.count += signCount;
					MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Update(equip);
				}
				break;
			case 5://灵魂碎片
				GameManager.MGameData.MPlayerInfo.artifact += signCount;
				MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
				break;
			case 6: //DyFarmer
				DyFarmer farmer = MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.GetDyFarmerByStID(signId);
				if (farmer == null)
				{
					farmer = new DyFarmer();
					farmer.st_id = signId;
					farmer.level = 1;
					farmer.count = signCount;
					MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Insert(farmer);
				}
				else
				{
					if (farmer.level == 0)
					{
						farmer.level = 1;
					}
					farmer.count += signCount;
					MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Update(farmer);
				}
				// Runs after either the insert or the update path, so the cache gets the farmer's
				// current level.
				GameManager.MGameData.UpdateFarmerLevelCache(signId, farmer.level);
				MonoSingleton<GameInput>.ShareInstance.UpdateHeroData();
				break;
			case 7:
				GameManager.MGameData.MPlayerInfo.skillpoint += signCount;
				MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
				break;
			case 8:
				DyCan dycan = DBManager.ShareInstance.MDyCanDB.GetDyCanByStID(signId);
				if (dycan == null)
				{
					dycan = new DyCan();
					dycan.level = 1;
					dycan.num = signCount;
					dycan.st_id = signId;
					DBManager.ShareInstance.MDyCanDB.Insert(dycan);
				}
				else
				{
					dycan.num +=signCount ;
					DBManager.ShareInstance.MDyCanDB.Update(dycan);
				}
				break;
			default:
				break;
		}

	}
}

/// <summary>
/// One reward tier. A _minLevel of -1 means the tier covers exactly rank _maxLevel; _displayRef
/// holds the seven counts and _description the seven ids.
/// </summary>
public class RankRewardData
{
	public int _minLevel = 0;
	public int _maxLevel = 0;
	public string _displayRef = string.Empty;
	public string _description = string.Empty;
	public RankRewardData(int minLevel, int maxLevel, string displayRef, string description)
	{
		_minLevel = minLevel;
		_maxLevel = maxLevel;
		_displayRef = displayRef;
		_description = description;
	}
}

/// <summary>
/// One ranking row; the level and damage values stay as the received strings for display.
/// </summary>
public class RankPlayerData
{
	public string _headId = "0";
	public string _name = string.Empty;
	public int _layerNum = 77;
	public int _artifactPoint = 0;
	public string _heroLevel = string.Empty;
	public string _heroDps = string.Empty;
	public string _leadDps = string.Empty;
	public RankPlayerData(string headId, string name, int layerNum, int artifactPoint, string heroLevel, string heroDps, string leadDps)
	{
		this._headId = headId;
		this._name = name;
		this._layerNum = layerNum;
		this._artifactPoint = artifactPoint;
		this._heroLevel = heroLevel;
		this._heroDps = heroDps;
		this._leadDps = leadDps;
	}
}

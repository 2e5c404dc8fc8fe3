/*
 * Shows one popup whose visible content depends on the type it is opened with, and for the gift
 * type also lists up to seven rewards and adds them to the player's saved data. Create packs the
 * arguments in the order LoadData reads them: type first, then an id string and a count string.
 * OnAwake builds the slot lists beforehand, so children g1 to g7 must exist. The gift path turns
 * two parallel comma-separated strings into rewards keyed by gift type, fills the slots, then
 * updates coin, diamond, player-info fields or the material, hero and equipment tables. Closing
 * restores the PK panel's camera when that panel exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class PKPopupAllManager : BaseUI
{
	/// <summary>
	/// Parallel lists with one entry per slot g1 to g7, all filled in the same order by InitUI, so
	/// index i names the same slot in each list.
	/// </summary>
	private List<UISprite> _sprites = new List<UISprite>();
	private List<UILabel>_labels = new List<UILabel>();
	private List<GameObject> _objs = new List<GameObject>();

	/// <summary>
	/// Holds E_Fail until LoadData replaces it with objs[0].
	/// </summary>
	private PKPopup_Type_Enum _type = PKPopup_Type_Enum.E_Fail;
	/// <summary>
	/// Only the gift branch sets these two, from objs[1] and objs[2].
	/// </summary>
	private string _idstr = string.Empty;
	private string _countstr = string.Empty;

	/// <summary>
	/// Use this overload for the gift type, because that branch reads both strings at positions 1
	/// and 2.
	/// </summary>
	public static void Create(PKPopup_Type_Enum type,string str,string str1)
	{
		Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_PkPopup, false, new object[] { type, str, str1 });
	}

	/// <summary>
	/// Passes only the type, which is enough for every branch except gift.
	/// </summary>
	public static void Create(PKPopup_Type_Enum type)
	{
		Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_PkPopup, false, new object[] {type });
	}

	protected override void OnAwake ()
	{
		base.OnAwake ();
		InitUI ();
	}

	private void InitUI()
	{

		// Runs for 1 to 7 inclusive, giving seven slots, and hides each one so only slots later
		// filled by a gift become visible.
		for(int i = 1;i<=7;i++)
		{
			_objs.Add(this["g"+i].target.gameObject);
			_labels.Add(this["g"+i].target.transform.Find("content").GetComponent<UILabel>());
			_sprites.Add(this["g"+i].target.transform.Find("bg").GetComponent<UISprite>());
			this["g"+i].target.gameObject.SetActive(false);
		}
	}

	protected override void LoadData (params object[] objs)
	{

		// objs[0] must be a PKPopup_Type_Enum; the cast throws on any other type.
		_type = (PKPopup_Type_Enum)objs[0];
	
		// Each branch shows exactly one of the seven named groups and hides the other six; a type
		// matching no branch leaves their state as it was.
		if (_type == PKPopup_Type_Enum.E_Success)
		{
			this["gift"].target.gameObject.SetActive(false);
			this["match"].target.gameObject.SetActive(false);
			this["success"].target.gameObject.SetActive(true);
			this["fail"].target.gameObject.SetActive(false);
			this["match1"].target.gameObject.SetActive(false);
			this["success1"].target.gameObject.SetActive(false);
			this["fail1"].target.gameObject.SetActive(false);
		}
		else if (_type == PKPopup_Type_Enum.E_Fail)
		{
			this["gift"].target.gameObject.SetActive(false);
			this["match"].target.gameObject.SetActive(false);
			this["success"].target.gameObject.SetActive(false);
			this["fail"].target.gameObject.SetActive(true);
			this["match1"].target.gameObject.SetActive(false);
			this["success1"].target.gameObject.SetActive(false);
			this["fail1"].target.gameObject.SetActive(false);
		} 
		else if (_type == PKPopup_Type_Enum.E_Gift)
		{
			this["gift"].target.gameObject.SetActive(true);
			this["match"].target.gameObject.SetActive(false);
			this["success"].target.gameObject.SetActive(false);
			this["fail"].target.gameObject.SetActive(false);
			this["match1"].target.gameObject.SetActive(false);
			this["success1"].target.gameObject.SetActive(false);
			this["fail1"].target.gameObject.SetActive(false);
			_idstr = objs[1].ToString();
			_countstr = objs[2].ToString();

			// Position i in the id string pairs with position i in the count string, and i itself
			// becomes the gift type. For example, ids "0,0,5" with counts "100,0,2" keep gold with
			// 100 and material id 5 with 2, and drop diamond because its count is 0.
			string[] temIds = _idstr.Split(',');
			string[] temCounts = _countstr.Split(',');
			Dictionary<PKGift_Type_Enum,string> tem = new Dictionary<PKGift_Type_Enum, string>();
			for(int i = 0;i<temIds.Length;i++)
			{
				PKGift_Type_Enum temPT = (PKGift_Type_Enum)i;
				int temid = int.Parse(temIds[i]);
				int temcount = int.Parse(temCounts[i]);
				// A zero count is skipped, so it takes no slot and makes no save update.
				if(temcount!=0)
				{
					// Kept as "id,count" text and split again in both loops below.
					tem.Add(temPT,temid+","+temcount);
				}
			}

			// index advances once per kept reward, so rewards fill slots starting from g1.
			int index = 0;
			foreach(KeyValuePair<PKGift_Type_Enum,string> kv in tem )
			{
				_objs[index].SetActive(true);
				// Gold, diamond and artifact point use fixed sprites, so their id is not read and
				// -1 is passed.
				if(kv.Key == PKGift_Type_Enum.E_Gold || kv.Key == PKGift_Type_Enum.E_Diamond || kv.Key == PKGift_Type_Enum.E_ArtifactPoint)
				{
					string[] strs = kv.Value.Split(',');
					_sprites[index].spriteName = GetSpriteName(kv.Key,-1);
					// The label is the count, a space, then the type's label from GetStringName,
					// looked up by the enum's int value.
					_labels[index].text = strs[1]+" "+GetStringName((int)kv.Key);
				}
				else
				{
					string[] strs = kv.Value.Split(',');
					int id = int.Parse(strs[0]);
					int count = int.Parse(strs[1]);

					_sprites[index].spriteName = GetSpriteName(kv.Key,id);
					_labels[index].text = strs[1]+" "+GetStringName((int)kv.Key);
				}
				index++;
			}

			// This second pass writes rewards to saved data, and it runs every time the popup is
			// loaded with the gift type.
			foreach(KeyValuePair<PKGift_Type_Enum,string> kv in tem )
			{
				PKGift_Type_Enum temPT = kv.Key;
				string[] strs = kv.Value.Split(',');
				int tid = int.Parse(strs[0]);
				int tcount = int.Parse(strs[1]);

				if(temPT == PKGift_Type_Enum.E_Gold)
				{
					// Sends the new coin total as text with -1 in the diamond position; the
					// diamond branch mirrors this with "-1" in the coin position. Example: 500
					// coins plus 100 sends "600".
					GameManager.MGameData.UpdateCoinOrDiamond((GameManager.MGameData.MPlayerInfo.coin+tcount).ToString(),-1);
				} else if(temPT == PKGift_Type_Enum.E_Diamond)
				{
					GameManager.MGameData.UpdateCoinOrDiamond("-1",GameManager.MGameData.MPlayerInfo.diamond+tcount);
				}
				else if(temPT == PKGift_Type_Enum.E_Cailiao)
				{
					// Materials are found by static id: a missing row is inserted with the reward
					// count, otherwise the count is added to its num.
					DyMaterial pk = MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.GetDyMaterialByStID(tid);
					if(pk == null)
					{
						pk = new DyMaterial();
						pk.st_id = tid;
						pk.num = tcount;
						MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Insert(pk);
					}
					else
					{
						pk.num += tcount;
						MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Update(pk);
					}
				}
				else if(temPT == PKGift_Type_Enum.E_ArtifactPoint)
				{
					// The field is changed in memory, then the whole player info row is written.
					GameManager.MGameData.MPlayerInfo.artifact += tcount;
					MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
				}
				else if(temPT == PKGift_Type_Enum.E_SkillPoint)
				{
					GameManager.MGameData.MPlayerInfo.skillpoint += tcount;
					MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
				}
				else if(temPT == PKGift_Type_Enum.E_Hero)
				{
					// For heroes the count is added to level, so a new hero row starts at a level
					// equal to the count.
					DyFarmer pk = MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.GetObjectByID(tid);
					if(pk == null)
					{
						pk = new DyFarmer();
						pk.st_id = tid;
						pk.level = tcount;
						MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Insert(pk);
					}
					else
					{
						pk.level += tcount;
						MonoSingleton<DBManager>.ShareInstance.MDyFarmerDB.Update(pk);
					}
				}
				else if(temPT == PKGift_Type_Enum.E_Weapon)
				{
					// A new weapon row starts at level 1, unequipped, holding the reward count; an
					// existing one only gains count.
					DyEquipment pk = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetDyEquipmentByStID(tid);
					if(pk == null)
					{
						pk = new DyEquipment();
						pk.level = 1;
						pk.count = tcount;
						pk.isequiped = false;
						pk.st_id = tid;
						MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Insert(pk);
					}
					else
					{
						pk.count += tcount;
						MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Update(pk);
					}
				}
			}
		}
		else if (_type == PKPopup_Type_Enum.E_Match)
		{

			this["gift"].target.gameObject.SetActive(false);
			this["match"].target.gameObject.SetActive(true);
			this["success"].target.gameObject.SetActive(false);
			this["fail"].target.gameObject.SetActive(false);
			this["match1"].target.gameObject.SetActive(false);
			this["success1"].target.gameObject.SetActive(false);
			this["fail1"].target.gameObject.SetActive(false);

		}else if(_type == PKPopup_Type_Enum.E_Fail1)
		{

			this["gift"].target.gameObject.SetActive(false);
			this["match"].target.gameObject.SetActive(false);
			this["success"].target.gameObject.SetActive(false);
			this["fail"].target.gameObject.SetActive(false);
			this["match1"].target.gameObject.SetActive(false);
			this["success1"].target.gameObject.SetActive(false);
			this["fail1"].target.gameObject.SetActive(true);
			
		}else if(_type == PKPopup_Type_Enum.E_Match1)
		{
			
			this["gift"].target.gameObject.SetActive(false);
			this["match"].target.gameObject.SetActive(false);
			this["success"].target.gameObject.SetActive(false);
			this["fail"].target.gameObject.SetActive(false);
			this["match1"].target.gameObject.SetActive(true);
			this["success1"].target.gameObject.SetActive(false);
			this["fail1"].target.gameObject.SetActive(false);
			
		}else if(_type == PKPopup_Type_Enum.E_Success1)
		{
			
			this["gift"].target.gameObject.SetActive(false);
			this["match"].target.gameObject.SetActive(false);
			this["success"].target.gameObject.SetActive(false);
			this["fail"].target.gameObject.SetActive(false);
			this["match1"].target.gameObject.SetActive(false);
			this["success1"].target.gameObject.SetActive(true);
			this["fail1"].target.gameObject.SetActive(false);
			
		}
	}

	/// <summary>
	/// Maps the gift type's int value 0 to 6 to a fixed display label, in the order gold, diamond,
	/// material, weapon, artifact point, hero, skill point; any other value gives an empty string.
	/// </summary>
	private string GetStringName(int index)
	{
		if(index == 0)
			return "金币";
		if(index == 1)
			return "钻石";
		if(index == 2)
			return "材料";
		if(index == 3)
			return "武器";
		if(index == 4)
			return "神器点";
		if(index == 5)
			return "英雄";
		if(index == 6)
			return "技能点";

		return string.Empty;
	}

	/// <summary>
	/// Chooses the slot icon: material and hero append the id, and weapon folds the id into 1 to
	/// 25. Example: weapon id 27 gives (26 % 25) + 1 = 2, so "equipment_2". Skill point and any
	/// unlisted type fall through to "skill_0_1".
	/// </summary>
	private string GetSpriteName(PKGift_Type_Enum pte,int id)
	{
		if(pte == PKGift_Type_Enum.E_Gold)
			return "achievement_2";
		if(pte == PKGift_Type_Enum.E_Diamond)
			return "Store_9";
		if(pte == PKGift_Type_Enum.E_Cailiao)
			return "material"+id;
		if(pte == PKGift_Type_Enum.E_Weapon)
			return "equipment_"+((id-1)%25+1);
		if(pte == PKGift_Type_Enum.E_Hero)
			return "hero_"+id;
		if(pte == PKGift_Type_Enum.E_ArtifactPoint)
			return "achievement_13";
		return "skill_0_1";
	}


	public void ClickClose()
	{
		// The instance is null unless a PK panel has run OnAwake; if it exists, its camera is
		// shown again after GetGift or ClickGift hid it.
		if(PKUIPanelManager.ShareInstance!=null)
			PKUIPanelManager.ShareInstance.ShowCameraFlag(true);
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick ();		
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_PkPopup);
	}
}

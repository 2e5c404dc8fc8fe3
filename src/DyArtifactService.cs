/*
 * Caches per-buff bonus totals for owned DyArtifact rows in public float fields, on top of
 * BaseService's table access. Each total loads, through DBManager, the StArtifact definitions that
 * carry a buff code and turns their ids into an "st_id in (...)" filter over DyArtifact rows. It
 * then sums StArtifact GetValue2 at each owned row's level; the click total instead uses a linear
 * formula over every definition. UpdateTempValue recomputes all fields at once. UpdateTempValueOne
 * recomputes the click total plus one buff's field, may then refresh equipment totals, and always
 * refreshes GameInput skill data.
 */
using UnityEngine;
using DB;
using System.Collections.Generic;



/// <summary>
/// 
/// 
///  Description:圣物
/// 
/// </summary>
public class DyArtifactService : BaseService<DyArtifact>
{
	
	
	/// <summary>
	/// _allClickValue is the only total built from every StArtifact row's basicvalue1 and
	/// increasevalue1. Each field after it holds the sum for one buff code, and all of them start
	/// at the C# default of 0.
	/// </summary>
	public float _allClickValue;
	
	public float _physicHeroValue;
	
	public float _magicHeroValue;
	
	public float _coinAddValue;
	
	public float _allHeroValue;
	
	public float _allAttackValue;
	
	public float _clickAttackValue;
	
	public float _hpSub;
	
	public float _skillTimeSub;
	
	public float _criticalValue;
	
	public float _skillTimeLife;
	
	public float _weaponWearValue;
	
	public float _clothWearValue;
	
	public float _scapulaWearValue;
	
	public float _lightWearValue;
	
	public float _wingWearValue;

	public float _investValue;
	
	public float _goldpointTime;
	
	public float _goldpointValue;
	
	public float _pointStormTime;
	
	public float _crazyManTime;
	
	public float _10lv;
	
	public float _resetPoint;
	
	public float _bossCoinDrop;
	
	
	public void initSelf ()
	{
		
	}
	#region public
	
	//通过StArtifact ID获取 DyArtifact
	public DyArtifact GetDyArtifactByStID(int st_id){
		// Builds raw condition text, so st_id 7 gives "st_id = 7". Returns null when no row
		// matches and the first row when several do.
		string sql = "st_id = " + st_id;
		List<DyArtifact> result =  GetObjectsBywheresql(sql);
		if(result == null){
			return null;
		}
		
		return result[0];
	}
	
	//获取拥有圣物数量
	public int GetArtifactCount(){
		
		// Loads every DyArtifact row only to count them; the null that GetObjects returns for an
		// empty table maps to 0.
		List<DyArtifact> result = GetObjects();
		
		if(result == null || result.Count == 0)
		{
			return 0;
		}
		
		return result.Count;
	}
	#endregion
	
	#region private
	
	/// <summary>
	/// Runs two queries. The ids of the StArtifact rows carrying this buff code are joined with
	/// commas, so ids 3 and 8 give " st_id in (3,8)", which then selects the owned DyArtifact rows.
	/// Returns null when no definition has the buff or none of them is owned.
	/// </summary>
	private List<DyArtifact> GetHaveArtifactsByType(int buff)
	{
		List<StArtifact> stArtifacts = MonoSingleton<DBManager>.ShareInstance.MStArtifactDB.GetObjectsBywheresql("buff=" + buff);
		
		if(stArtifacts == null || stArtifacts.Count == 0){
			return null;
		}
		
		string s = string.Empty;
		for (int i =0; i<stArtifacts.Count; i++)
		{
			s += stArtifacts[i].id;
			
			if(i == stArtifacts.Count - 1)
			{
				s += string.Empty;
			}
			else
			{
				s += ",";
			}
			
		}
		
		
		
		List<DyArtifact> dyArtifacts = MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.GetObjectsBywheresql(" st_id in (" + s +")");
		return dyArtifacts;
	}
	
	
	/// <summary>
	/// Sums basicvalue1 + (level - 1) * increasevalue1 over every owned artifact and divides by
	/// 100. For example, basic 10, increase 2 and level 3 give 14, and two such artifacts give 28 /
	/// 100 = 0.28. With no owned rows the sum stays 0.
	/// </summary>
	private float GetAllClickValue(){
		Dictionary<int, StArtifact> dicStArtfact = new Dictionary<int, StArtifact>();
		List<StArtifact> stArtifacts = MonoSingleton<DBManager>.ShareInstance.MStArtifactDB.GetObjects();
		string s = string.Empty;
		for (int i =0; i<stArtifacts.Count; i++)
		{
			s += stArtifacts[i].id;
			
			if(i == stArtifacts.Count - 1)
			{
				s += string.Empty;
			}
			else
			{
				s += ",";
			}
			// The dictionary lets each owned row find its definition by st_id without another
			// query; Add throws if two StArtifact rows share an id.
			dicStArtfact.Add(stArtifacts[i].id, stArtifacts[i]);
		}
		
		float value = 0.0f;
		List<DyArtifact> dyArtifacts = MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB.GetObjectsBywheresql(" st_id in (" + s +")");
		
		if(dyArtifacts == null || dyArtifacts.Count == 0)
		{
			
		}
		else
		{	
			for(int i = 0; i<dyArtifacts.Count; i++)
			{
				int stArtifactId = dyArtifacts[i].st_id;
				float basicValue = dicStArtfact[stArtifactId].basicvalue1;
				float increaseValue = dicStArtfact[stArtifactId].increasevalue1;
				int level = dyArtifacts[i].level;
				float valueOne = basicValue + (level - 1) * increaseValue;
				value += valueOne;
			}
		}
		return value/100;
	}
	
	/// <summary>
	/// Adds the StArtifact service's GetValue2 for each artifact at its level. A null list, which
	/// GetHaveArtifactsByType returns when nothing is owned, gives 0. Unlike GetAllClickValue,
	/// nothing is divided by 100 here.
	/// </summary>
	public float GetArtifactAddValueOne(List<DyArtifact> artifacts)
	{
		if(artifacts == null)
			return 0.0f;
		float value = 0.0f;	
		for(int i=0; i < artifacts.Count; i ++)
		{
			int level = artifacts[i].level;
			value += MonoSingleton<DBManager>.ShareInstance.MStArtifactDB.GetValue2(artifacts[i].st_id,level);
		}
		return value;
	}
	
	private float GetPhysicHeroAddValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(1);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetMagicHeroAddValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(2);
		return GetArtifactAddValueOne( artifacts);
	}
	
	/// <summary>
	/// The coin bonus adds up two buff codes, 3 and 17, which is why UpdateTempValueOne recomputes
	/// _coinAddValue for either code.
	/// </summary>
	private float GetCoinAddValue()
	{	
		List<DyArtifact> artifacts = GetHaveArtifactsByType(3);
		float value1 =  GetArtifactAddValueOne( artifacts);
		
		List<DyArtifact> artifacts2 = GetHaveArtifactsByType(17);
		float value2 =  GetArtifactAddValueOne( artifacts2);
		
		
		return value1 + value2;
	}
	
	private float GetAllHeroAddValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(4);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetAllAttackValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(5);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetClickAttackValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(6);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetHpSub()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(7);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetSkillTimeSub()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(8);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetCriticalValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(9);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetSkillTimeLife()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(10);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetWeaponWearValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(11);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetClothWearValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(12);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetLightWearValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(13);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetWingWearValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(14);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetScapulaWearValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(15);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetInvestValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(16);
		return GetArtifactAddValueOne( artifacts);
	}
	
	private float GetGoldPointTime()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(18);
		return GetArtifactAddValueOne( artifacts);
	}
	private float GetGoldPointValue()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(19);
		return GetArtifactAddValueOne( artifacts);
	}
	private float GetPointStormTime()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(20);
		return GetArtifactAddValueOne( artifacts);
	}
	private float GetCrazyManTime()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(21);
		return GetArtifactAddValueOne( artifacts);
	}
	private float Get10Lv()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(22);
		return GetArtifactAddValueOne( artifacts);
	}
	private float GetResetPoint()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(23);
		return GetArtifactAddValueOne( artifacts);
	}
	private float GetBossCoinDrop()
	{
		List<DyArtifact> artifacts = GetHaveArtifactsByType(24);
		return GetArtifactAddValueOne( artifacts);
	}
	
	
	/// <summary>
	/// Recomputes every field, with each getter running its own StArtifact and DyArtifact queries,
	/// so the steps are independent and their order does not matter. Unlike UpdateTempValueOne, it
	/// neither refreshes equipment totals nor calls GameInput.
	/// </summary>
	public void UpdateTempValue()
	{
		_allClickValue = GetAllClickValue();
		
		_physicHeroValue = GetPhysicHeroAddValue();
		
		_magicHeroValue = GetMagicHeroAddValue();
		
		_coinAddValue = GetCoinAddValue();
		
		_allHeroValue = GetAllHeroAddValue();
		
		_allAttackValue = GetAllAttackValue();
		
		_clickAttackValue = GetClickAttackValue();
		
		_hpSub = GetHpSub();
		
		_skillTimeSub = GetSkillTimeSub();
		
		_criticalValue = GetCriticalValue();
		
		_skillTimeLife = GetSkillTimeLife();
		
		_weaponWearValue = GetWeaponWearValue();
		
		_clothWearValue = GetClothWearValue();
		
		_lightWearValue = GetLightWearValue();
		
		_wingWearValue = GetWingWearValue();
		
		_scapulaWearValue = GetScapulaWearValue();
		
		_investValue = GetInvestValue();
		
		_goldpointTime = GetGoldPointTime();
		
		_goldpointValue = GetGoldPointValue();
		
		_pointStormTime = GetPointStormTime();
		
		_crazyManTime = GetCrazyManTime();
		
		_10lv = Get10Lv();
		
		_resetPoint = GetResetPoint();
		
		_bossCoinDrop = GetBossCoinDrop();
	}
	
	/// <summary>
	/// Always recomputes _allClickValue, then only the field for the given buff code. A code with
	/// no branch changes nothing else but still reaches the GameInput call.
	/// </summary>
	public void UpdateTempValueOne(int buff)
	{
		_allClickValue = GetAllClickValue();
		
		if(buff == 1)
		{
			_physicHeroValue = GetPhysicHeroAddValue();
		}
		else if(buff == 2)
		{
			_magicHeroValue = GetMagicHeroAddValue();
		}
		else if(buff == 3)
		{
			_coinAddValue = GetCoinAddValue();
		}
		else if(buff == 4)
		{
			_allHeroValue = GetAllHeroAddValue();
		}		
		else if(buff == 5)
		{
			_allAttackValue = GetAllAttackValue();
		}
		else if(buff == 6)
		{
			_clickAttackValue = GetClickAttackValue();
		}
		else if(buff == 7)
		{
			_hpSub = GetHpSub();
		}
		else if(buff == 8)
		{
			_skillTimeSub = GetSkillTimeSub();
		}
		else if(buff == 9)
		{
			_criticalValue = GetCriticalValue();
		}
		else if(buff == 10)
		{
			_skillTimeLife = GetSkillTimeLife();
		}
		else if(buff == 11)
		{
			// For codes 11 to 15, the equipment service's UpdateTempValue runs after the field is
			// set, so anything it reads from this service sees the new value.
			_weaponWearValue = GetWeaponWearValue();
			MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.UpdateTempValue();
		}
		else if(buff == 14)
		{
			_wingWearValue = GetWingWearValue();
			MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.UpdateTempValue();
		}
		else if(buff == 15)
		{
			_scapulaWearValue = GetScapulaWearValue();
			MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.UpdateTempValue();
		}
		else if(buff == 12)
		{
			_clothWearValue = GetClothWearValue();
			MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.UpdateTempValue();
		}
		else if(buff == 13)
		{
			_lightWearValue = GetLightWearValue();
			MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.UpdateTempValue();
		}
		else if(buff == 16)
		{
			_investValue = GetInvestValue();
		}
		else if(buff == 17)
		{
			_coinAddValue = GetCoinAddValue();
		}
		else if(buff == 18)
		{
			_goldpointTime = GetGoldPointTime();
		}
		else if(buff == 19)
		{
			_goldpointValue = GetGoldPointValue();
		}
		else if(buff == 20)
		{
			_pointStormTime = GetPointStormTime();
		}
		else if(buff == 21)
		{
			_crazyManTime = GetCrazyManTime();
		}
		else if(buff == 22)
		{
			_10lv = Get10Lv();
		}
		else if(buff == 23)
		{
			_resetPoint = GetResetPoint();
		}
		else if(buff == 24)
		{
			_bossCoinDrop = GetBossCoinDrop();
		}
		
		// Runs after every branch, so skill data is refreshed on each call whatever the code.
		MonoSingleton<GameInput>.ShareInstance.UpdateSkillData();
		
	}
	#endregion
}

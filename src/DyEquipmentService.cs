/*
 * Sums the stat bonuses of equipped items and caches them in public fields, scaled by a skill-tree
 * factor. For each buff kind, GetValuesByBuff first finds the StEquipment ids that carry that
 * buff, then the equipped DyEquipment rows among them. Each item's level is then turned into a
 * value through MStEquipmentDB.GetEquipmentValueByLevel. Additive buffs are summed from 0, while
 * the HP reduction is a product of (1 - value) terms starting at 1. UpdateTempValue recomputes
 * every field and UpdateTempValueOne recomputes one, while UpdateTempValueTwo only multiplies
 * whatever the fields already hold by the factor.
 */
using UnityEngine;
using System.Collections.Generic;
using DB;

public class DyEquipmentService : BaseService<DyEquipment>
{
	/// <summary>
	/// Cached totals written by the update methods. After an update, each holds the equipment sum
	/// multiplied by the skill-tree factor.
	/// </summary>
	public float _physicHeroValue = 0;
	public float _magicHeroValue = 0;
	public float _allHeroValue = 0;
	public float _coinAddValue = 0;
	public float _allAttackValue = 0;
	public float _clickAttackValue = 0;
	/// <summary>
	/// A remaining-fraction multiplier, where 1 means no reduction. It holds 0 until one of the
	/// update methods has run.
	/// </summary>
	public float _hpSub = 0;
	public float _skillTimeSub = 0;
	public float _criticalValue = 0;

	public DyEquipmentService ()
	{
	}

	public void initSelf ()
	{
	}

	/// <summary>
	/// Gets the dy equipment by stI.
	/// </summary>
	/// <returns>The dy equipment by stI.</returns>
	/// <param name="st_id">St_id.</param>
	public DyEquipment GetDyEquipmentByStID (int st_id)
	{
		// Returns the first match, or null when the query gives a null list.
		List<DyEquipment> list = GetObjectsBywheresql ("st_id = " + st_id);
		if (list == null) {
			return null;
		}
		return list [0];
	}

	/// <summary>
	/// Gets the weapon count.
	/// </summary>
	/// <returns>The weapon count.</returns>
	public int GetWeaponCount ()
	{
		// Counts the equipment rows whose st_id is below 6; a null list counts as 0.
		List<DyEquipment> list = GetObjectsBywheresql ("st_id<6");
		if (list == null) {
			return 0;
		}
		return list.Count;
	}

	/// <summary>
	/// Gets the values by buff.
	/// </summary>
	/// <returns>The values by buff.</returns>
	/// <param name="buff">Buff.</param>
	public List<DyEquipment> GetValuesByBuff (int buff)
	{
		

		// Step one finds the StEquipment definitions whose buff column equals the code. Null or
		// empty means no definition carries this buff, and callers then treat the result as no
		// equipment.
		List<StEquipment> res = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectsBywheresql ("buff=" + buff);
		if (res == null || res.Count == 0) {
			
			return null;
		}
		string ids = string.Empty;
		// Joins the ids with commas and no trailing separator, so ids 3, 7 and 9 become "3,7,9".
		for (int i = 0; i < res.Count; i++) {
			ids += res [i].id;
			if (i == res.Count - 1) {
				ids += string.Empty;
			} else {
				ids += ",";
			}
		}
		// Step two keeps only the rows among those ids whose isequiped column holds the text
		// 'true'.
		List<DyEquipment> vlist = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetObjectsBywheresql (" st_id in (" + ids + ") and isequiped='true' ");
		return vlist;

	}

	/// <summary>
	/// Adds up the level values of the given items; null or empty input gives 0. For example, items
	/// worth 0.1 and 0.15 give 0.25.
	/// </summary>
	public float GetEquipAddValueOne (List<DyEquipment> equips)
	{
		if (equips == null || equips.Count == 0) {
			return 0;
		}
		float res = 0;
		for (int i = 0; i < equips.Count; i++) {
			int level = equips [i].level;
			res += MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetEquipmentValueByLevel (equips [i].st_id, level);

		}
		return res;
	}

	/// <summary>
	/// Gets the physic hero add value.
	/// </summary>
	/// <returns>The physic hero add value.</returns>
	private float GetPhysicHeroAddValue ()
	{
		List<DyEquipment> equips = GetValuesByBuff ((int)UpdateEquip_Enum.E_PhysicHeroValue);
		return GetEquipAddValueOne (equips);
	}

	/// <summary>
	/// Gets the magic hero add value.
	/// </summary>
	/// <returns>The magic hero add value.</returns>
	private float GetMagicHeroAddValue ()
	{
		List<DyEquipment> equips = GetValuesByBuff ((int)UpdateEquip_Enum.E_MagicHeroValue);
		return GetEquipAddValueOne (equips);
	}
	/// <summary>
	/// Gets the coin add value.
	/// </summary>
	/// <returns>The coin add value.</returns>
	private float GetCoinAddValue ()
	{
		List<DyEquipment> equips = GetValuesByBuff ((int)UpdateEquip_Enum.E_CoinAddValue);
		return GetEquipAddValueOne (equips);
	}
	/// <summary>
	/// Gets the all hero add value.
	/// </summary>
	/// <returns>The all hero add value.</returns>
	private float GetAllHeroAddValue ()
	{
		List<DyEquipment> equips = GetValuesByBuff ((int)UpdateEquip_Enum.E_AllHeroValue);
		return GetEquipAddValueOne (equips);
	}
	/// <summary>
	/// Gets the all attack value.
	/// </summary>
	/// <returns>The all attack value.</returns>
	private float GetAllAttackValue ()
	{
		List<DyEquipment> equips = GetValuesByBuff ((int)UpdateEquip_Enum.E_AllAttackValue);
		return GetEquipAddValueOne (equips);
	}
	/// <summary>
	/// Gets the click attack value.
	/// </summary>
	/// <returns>The click attack value.</returns>
	private float GetClickAttackValue ()
	{
		List<DyEquipment> equips = GetValuesByBuff ((int)UpdateEquip_Enum.E_ClickAttackValue);
		return GetEquipAddValueOne (equips);
	}
	/// <summary>
	/// Gets the hp sub.
	/// </summary>
	/// <returns>The hp sub.</returns>
	private float GetHpSub ()
	{
		List<DyEquipment> equips = GetValuesByBuff ((int)UpdateEquip_Enum.E_HpSub);
		// With no HP items the result is 1, the value that means no reduction.
		if (equips == null || equips.Count == 0) {
			return 1;
		}
		float res = 1;
		for (int i = 0; i < equips.Count; i++) {
			int level = equips [i].level;
			// Multiplies remaining fractions. Items worth 0.1 and 0.2 give 0.9 * 0.8 = 0.72, a
			// combined reduction of 0.28 rather than 0.3.
			res *= (1 - MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetEquipmentValueByLevel (equips [i].st_id, level));
		}
		return res;
	}
	/// <summary>
	/// Gets the skill time sub.
	/// </summary>
	/// <returns>The skill time sub.</returns>
	private float GetSkillTimeSub ()
	{
		List<DyEquipment> equips = GetValuesByBuff ((int)UpdateEquip_Enum.E_SkillTimeSub);
		if (equips == null || equips.Count == 0) {
			return 0;
		}
		float res = 0;
		for (int i = 0; i < equips.Count; i++) {
			int level = equips [i].level;
			res += MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetEquipmentValueByLevel (equips [i].st_id, level);
		}
		return res;
	}
	/// <summary>
	/// Gets the critical value.
	/// </summary>
	/// <returns>The critical value.</returns>
	private float GetCriticalValue ()
	{
		List<DyEquipment> equips = GetValuesByBuff ((int)UpdateEquip_Enum.E_CriticalValue);
		if (equips == null || equips.Count == 0) {
			return 0;
		}
		float res = 0;
		for (int i = 0; i < equips.Count; i++) {
			int level = equips [i].level;
			res += MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetEquipmentValueByLevel (equips [i].st_id, level);
		}
		return res;
	}

	/// <summary>
	/// Updates all.
	/// </summary>
	public void UpdateTempValue ()
	{
		_physicHeroValue = GetPhysicHeroAddValue ();
		_magicHeroValue = GetMagicHeroAddValue ();
		_allHeroValue = GetAllHeroAddValue ();
		_coinAddValue = GetCoinAddValue ();
		_allAttackValue = GetAllAttackValue ();
		_clickAttackValue = GetClickAttackValue ();
		_hpSub = GetHpSub ();
		_skillTimeSub = GetSkillTimeSub ();
		_criticalValue = GetCriticalValue ();
		// One factor, read after all totals are recomputed, scales every cached field.
		float equip = GameManager.MGameData.GetEquipSkillTree ();
		if (_physicHeroValue != 0) {
			_physicHeroValue *= equip;
		}
		if (_magicHeroValue != 0) {
			_magicHeroValue *= equip;
		}
		if (_allHeroValue != 0) {
			_allHeroValue *= equip;
		}
		if (_coinAddValue != 0) {
			_coinAddValue *= equip;
		}
		if (_allAttackValue != 0) {
			_allAttackValue *= equip;
		}
		if (_clickAttackValue != 0) {
			_clickAttackValue *= equip;
		}
		// HP is scaled on its reduction part. With _hpSub 0.72 and a factor of 1.5, the result is
		// 1 - 0.28 * 1.5 = 0.58.
		if (_hpSub != 1) {
			
			float sub = (1 - _hpSub) * equip;
			_hpSub = 1 - sub;
		}
		if (_skillTimeSub != 0) {
			_skillTimeSub *= equip;
		}
		if (_criticalValue != 0) {
			_criticalValue *= equip;
		}
	}

	/// <summary>
	/// Reads no equipment; it reapplies the current factor to the cached values, so each call
	/// multiplies them again.
	/// </summary>
	public void UpdateTempValueTwo ()
	{
		float equip = GameManager.MGameData.GetEquipSkillTree ();
		if (_physicHeroValue != 0) {
			_physicHeroValue *= equip;
		}
		if (_magicHeroValue != 0) {
			_magicHeroValue *= equip;
		}
		if (_allHeroValue != 0) {
			_allHeroValue *= equip;
		}
		if (_coinAddValue != 0) {
			_coinAddValue *= equip;
		}
		if (_allAttackValue != 0) {
			_allAttackValue *= equip;
		}
		if (_clickAttackValue != 0) {
			_clickAttackValue *= equip;
		}
		if (_hpSub != 1) {

			float sub = (1 - _hpSub) * equip;
			_hpSub = 1 - sub;
		}
		if (_skillTimeSub != 0) {
			_skillTimeSub *= equip;
		}
		if (_criticalValue != 0) {
			_criticalValue *= equip;
		}
	}

	/// <summary>
	/// Recomputes and scales only the field that matches the buff code; a code outside the listed
	/// cases changes nothing.
	/// </summary>
	public void UpdateTempValueOne (int buff)
	{
		
		// The int is cast without checking that it is a defined UpdateEquip_Enum member; an
		// undefined value falls through the switch.
		UpdateEquip_Enum etype = (UpdateEquip_Enum)buff;
		switch (etype) {
		case UpdateEquip_Enum.E_PhysicHeroValue:
			{
				_physicHeroValue = GetPhysicHeroAddValue ();
				float equip = GameManager.MGameData.GetEquipSkillTree ();
				if (_physicHeroValue != 0) {
					_physicHeroValue *= equip;
				}
			}
			break;
		case UpdateEquip_Enum.E_MagicHeroValue:
			{
				_magicHeroValue = GetMagicHeroAddValue ();
				float equip = GameManager.MGameData.GetEquipSkillTree ();
				if (_magicHeroValue != 0) {
					_magicHeroValue *= equip;
				}
			}
			break;
		case UpdateEquip_Enum.E_AllHeroValue:
			{
				_allHeroValue = GetAllHeroAddValue ();
				float equip = GameManager.MGameData.GetEquipSkillTree ();
				if (_allHeroValue != 0) {
					_allHeroValue *= equip;
				}
			}
			break;
		case UpdateEquip_Enum.E_CoinAddValue:
			{
				_coinAddValue = GetCoinAddValue ();
				float equip = GameManager.MGameData.GetEquipSkillTree ();
				if (_coinAddValue != 0) {
					_coinAddValue *= equip;
				}
			}
			break;
		case UpdateEquip_Enum.E_AllAttackValue:
			{
				_allAttackValue = GetAllAttackValue ();
				float equip = GameManager.MGameData.GetEquipSkillTree ();
				if (_allAttackValue != 0) {
					_allAttackValue *= equip;
				}
			}
			break;
		case UpdateEquip_Enum.E_ClickAttackValue:
			{
				_clickAttackValue = GetClickAttackValue ();
				float equip = GameManager.MGameData.GetEquipSkillTree ();
				if (_clickAttackValue != 0) {
					_clickAttackValue *= equip;
				}
			}
			break;
		case UpdateEquip_Enum.E_HpSub:
			{
				// Uses the same reduction-part scaling as UpdateTempValue, so a factor of 1 leaves
				// _hpSub unchanged.
				_hpSub = GetHpSub ();
				float equip = GameManager.MGameData.GetEquipSkillTree ();
				if (_hpSub != 1) {

					float sub = (1 - _hpSub) * equip;
					_hpSub = 1 - sub;
				}
			}
			break;
		case UpdateEquip_Enum.E_SkillTimeSub:
			{
				_skillTimeSub = GetSkillTimeSub ();
				float equip = GameManager.MGameData.GetEquipSkillTree ();
				if (_skillTimeSub != 0) {
					_skillTimeSub *= equip;
				}
			}
			break;
		case UpdateEquip_Enum.E_CriticalValue:
			{
				_criticalValue = GetCriticalValue ();
				float equip = GameManager.MGameData.GetEquipSkillTree ();
				if (_criticalValue != 0) {
					_criticalValue *= equip;
				}
			}
			break;
		}
	}


}

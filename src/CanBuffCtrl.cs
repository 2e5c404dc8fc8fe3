/*
 * Shows a running can buff's countdown and ends the buff when it runs out. ShowCanBuff builds the
 * icon from its prefab, InitUI works out the time left from the stored use time, OnUpdate counts
 * it down each frame, and TimeOut deletes the buff row, has GameInput recompute the value the buff
 * fed, notifies the owner and releases the icon.
 */
using System;
using UnityEngine;

/// <summary>
/// Icon of a running can buff with its time left. When the time is up the buff row is deleted,
/// the value it fed is recomputed and the icon goes.
/// </summary>
public class CanBuffCtrl : BaseUI {
	public DyCanBuff dyCanBuff;

	private Action<CanBuffCtrl> onDelete;
	private float leftTime;

	public static CanBuffCtrl ShowCanBuff(GameObject parent, DyCanBuff _dyCanBuff, Action<CanBuffCtrl> _onDelete){
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject> ("UI/MainGame/CanBuffCtrl"));
		CanBuffCtrl cbc = go.GetComponent<CanBuffCtrl> ();
		cbc.gameObject.name = "CanBuff";
		cbc.dyCanBuff = _dyCanBuff;
		cbc.onDelete = _onDelete;
		cbc.InitUI ();
		cbc.UIState = UIDefine.UI_State_Enum.E_Ready;
		return cbc;
	}

	private void InitUI(){
		StCan stCan = MonoSingleton<DBManager>.ShareInstance.MStCanDB.GetObjectByID (dyCanBuff.st_id);
		this ["icon"].Set ("canned" + stCan.id);
		// Talent 21 doubles how long a can lasts, as CanUsePopup shows it.
		int lefttime = MonoSingleton<DBManager>.ShareInstance.MDySkillTreeDB.GetDySkillTreeByStID (21) != null ? stCan.lefttime * 2 : stCan.lefttime;
		// Duration minus seconds since usetime: a 600 s can used 100 s ago leaves 500. A buff that
		// expired while the game was closed starts negative and times out on the first update.
		leftTime = lefttime - (float)DateTime.Now.Subtract (Convert.ToDateTime (dyCanBuff.usetime)).TotalSeconds;
		ShowTime ();
	}

	protected override void OnUpdate(float at){
		base.OnUpdate (at);
		leftTime -= at;
		// The return keeps ShowTime from running on the icon that TimeOut has just released.
		if (leftTime <= 0) {
			TimeOut ();
			return;
		}
		ShowTime ();
	}

	private void ShowTime(){
		// Clamped at zero; 3725 s shows "1:02:05", and 125 s shows "02:05".
		int seconds = Mathf.Max (0, (int)leftTime);
		this ["time"].Set (seconds >= 3600 ? string.Format ("{0}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60) : string.Format ("{0:D2}:{1:D2}", seconds / 60, seconds % 60));
	}

	private void TimeOut(){
		MonoSingleton<DBManager>.ShareInstance.MDyCanBuffDB.DeleteByID (dyCanBuff.id);
		// Same type-to-value mapping as CanUsePopup.Use.
		switch (dyCanBuff.type) {
		case 1:
			GameInput.ShareInstance.UpdateSimple (UpdateInput_Type_Enum.E_HeroAttack);
			break;
		case 2:
			GameInput.ShareInstance.UpdateSimple (UpdateInput_Type_Enum.E_PickupCoin);
			break;
		case 3:
			GameInput.ShareInstance.UpdateSimple (UpdateInput_Type_Enum.E_SubZombieHp);
			break;
		case 4:
			GameInput.ShareInstance.UpdateSimple (UpdateInput_Type_Enum.E_Critical);
			break;
		case 5:
			GameInput.ShareInstance.UpdateSimple (UpdateInput_Type_Enum.E_SkillLifeTime);
			break;
		case 6:
		case 7:
			GameInput.ShareInstance.UpdateSimple (UpdateInput_Type_Enum.E_10Lv);
			break;
		// Types 0 and 8 or above fall back to the click attack value.
		default:
			GameInput.ShareInstance.UpdateSimple (UpdateInput_Type_Enum.E_ClickAttack);
			break;
		}
		// Runs before Release, so the owner can drop its reference to this icon.
		if (onDelete != null) {
			onDelete (this);
		}
		Release ();
	}
}

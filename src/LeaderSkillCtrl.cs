using System;
using UnityEngine;

/// <summary>
/// Button of one active leader skill (ids 2 to 7) in the main bar. A used skill runs for its
/// duration, then cools down; usetime keeps the start so both survive a restart.
/// typeSelf: 0 ready, 1 running, 2 cooling down, 3 not learned yet.
/// </summary>
public class LeaderSkillCtrl : BaseUI {
	public int typeSelf;

	private StLeaderSkill stLeaderSkill;
	private DyLeaderSkill _dyLeaderSkill;
	private float leftTime;

	public DyLeaderSkill dyLeaderSkill {
		get {
			return _dyLeaderSkill;
		}
		set {
			_dyLeaderSkill = value;
			UpdateState ();
		}
	}

	public static LeaderSkillCtrl ShowLeaderSkill(GameObject parent, int id){
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject> ("UI/MainGame/LeaderSkillCtrl"));
		LeaderSkillCtrl lsc = go.GetComponent<LeaderSkillCtrl> ();
		lsc.gameObject.name = "LeaderSkill" + id;
		lsc.stLeaderSkill = MonoSingleton<DBManager>.ShareInstance.MStLeaderSkillDB.GetObjectByID (id);
		lsc ["icon"].Set ("skill_0_" + (id - 1));
		lsc.dyLeaderSkill = MonoSingleton<DBManager>.ShareInstance.MDyLeaderSkillDB.GetObjectByID (id);
		lsc.UIState = UIDefine.UI_State_Enum.E_Ready;
		return lsc;
	}

	/// <summary>
	/// Duration in seconds: the skill's own, lengthened by the can buff, the talent and artifacts.
	/// </summary>
	private float Duration(){
		return stLeaderSkill.lefttime + MonoSingleton<GameInput>.ShareInstance._addSkillTime
			+ GameManager.MGameData.GetLeaderSkillTimeUp () + MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB._skillTimeLife;
	}

	/// <summary>
	/// Cool-down in seconds, shortened by the equipment and artifact share.
	/// </summary>
	private float CoolDown(){
		float sub = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB._skillTimeSub + MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB._skillTimeSub;
		return stLeaderSkill.cd * Mathf.Max (0f, 1f - sub);
	}

	private void UpdateState(){
		if (_dyLeaderSkill == null || _dyLeaderSkill.level == 0) {
			typeSelf = 3;
		} else if (string.IsNullOrEmpty (_dyLeaderSkill.usetime)) {
			typeSelf = 0;
		} else {
			float past = (float)DateTime.Now.Subtract (Convert.ToDateTime (_dyLeaderSkill.usetime)).TotalSeconds;
			if (past < Duration ()) {
				typeSelf = 1;
				leftTime = Duration () - past;
			} else if (past < Duration () + CoolDown ()) {
				typeSelf = 2;
				leftTime = Duration () + CoolDown () - past;
			} else {
				typeSelf = 0;
			}
		}
		SetEffect (typeSelf == 1);
		ShowTime ();
	}

	protected override void OnUpdate(float at){
		base.OnUpdate (at);
		if (typeSelf != 1 && typeSelf != 2) {
			return;
		}
		leftTime -= at;
		if (leftTime <= 0) {
			if (typeSelf == 1) {
				typeSelf = 2;
				leftTime = CoolDown ();
				SetEffect (false);
			} else {
				typeSelf = 0;
			}
		}
		ShowTime ();
	}

	private void ShowTime(){
		this ["mask"].Set (typeSelf == 3 ? 1f : (typeSelf == 2 ? leftTime / CoolDown () : 0f));
		this ["time"].Set (typeSelf == 1 || typeSelf == 2 ? ((int)leftTime).ToString () : string.Empty);
	}

	/// <summary>
	/// Turns on or off the flag that the game's skill code reads for this skill.
	/// </summary>
	private void SetEffect(bool on){
		BuffData buffs = MonoSingleton<BoardData>.ShareInstance.buffs;
		switch (stLeaderSkill.id) {
		case 2:
			buffs.AutoJumpAttackFont = on;
			break;
		case 3:
			buffs.HeroAttack = on ? 2 : 0;
			break;
		case 4:
			buffs.IsClickLeaderSkill4 = on;
			break;
		case 5:
			buffs.AutoClickGet = on;
			break;
		case 6:
			buffs.IsClickLeaderSkill6 = on;
			break;
		case 7:
			buffs.IsClickLeaderSkill7 = on;
			break;
		}
	}

	public void Use(){
		if (typeSelf != 0) {
			return;
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlaySkillLeader (stLeaderSkill.id);
		_dyLeaderSkill.usetime = DateTime.Now.ToString ();
		MonoSingleton<DBManager>.ShareInstance.MDyLeaderSkillDB.Update (_dyLeaderSkill);
		typeSelf = 1;
		leftTime = Duration ();
		SetEffect (true);
		MonoSingleton<GameLogin3D>.ShareInstance.PlaySkill (stLeaderSkill, _dyLeaderSkill);
		ShowTime ();
		if (GuideManager.ShareInstance.GuideIndex == 6) {
			GuideManager.ShareInstance.SaveGuideIndex (7);
			GuideManager.ShareInstance.GuideShowNext ();
		}
	}
}

/*
 * Shows a leader skill popup: the static factory adds the prefab under the UI root, stores the
 * static and dynamic skill data, and fills the labels, while a global panel flag stays set until
 * release.
 */
using UnityEngine;

public class LeaderSkillInfo : BaseUI
{
	private StLeaderSkill sls;
	private DyLeaderSkill dls;

	public static GameObject ShowLeaderSkillInfo (StLeaderSkill _sls, DyLeaderSkill _dls)
	{
		GameObject child = NGUITools.AddChild (GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject> ("UI/MainGame/LeaderSkillInfoPopup"));
		LeaderSkillInfo ss = child.GetComponent<LeaderSkillInfo> ();
		ss.gameObject.name = "LeaderSkillInfo";
		ss.sls = _sls;
		ss.dls = _dls;
		ss.InitUI ();
		return ss.gameObject;
	}

	void InitUI ()
	{
		GameLogin3D.ShareInstance._isShowPanel = true;
		// Sprite names count from zero, so skill id 1 maps to "skill_0_0".
		this ["icon"].Set ("skill_0_" + (sls.id - 1));
		this ["iconTop"].Set ("skill_0_" + (sls.id - 1));
		this ["name"].Set (sls.name);
		// Without a dynamic record the level shows 0.
		this ["lv"].Set (dls == null ? 0 : dls.level);
		// cd is divided by 60 for display, so 90 shows as 1.5.
		this ["cd"].Set ((sls.cd / 60f) + "分钟冷却时间");
		this ["desc"].Set (sls.desc);
		this ["skilltreeicon"].Set ("skill_0_" + (sls.id - 1));
		this ["curlefttime"].Set ("持续时间:" + sls.lefttime + "秒");
	}

	protected override void OnRelease ()
	{
		base.OnRelease ();
		// Clears the flag set in InitUI.
		GameLogin3D.ShareInstance._isShowPanel = false;
	}

	public void ClickClose ()
	{
		MusicProxyManager.ShareInstance.PlayBtnClick ();
		Release ();
	}
}

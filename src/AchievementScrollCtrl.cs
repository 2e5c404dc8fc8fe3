using UnityEngine;

/// <summary>
/// Banner under the title bar telling that an achievement stage has been reached. It removes
/// itself after a few seconds.
/// </summary>
public class AchievementScrollCtrl : BaseUI
{
	private float _tempTime = 3f;

	public static GameObject ShowAchievementScroll(GameObject parent, StAchievement stAchievement, DyAchievement dyAchievement)
	{
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/AchievementScrollCtrl"));
		AchievementScrollCtrl ctrl = go.GetComponent<AchievementScrollCtrl>();
		ctrl.gameObject.name = "AchievementScrollCtrl";
		ctrl.UIState = UIDefine.UI_State_Enum.E_Ready;
		ctrl["icon"].Set("achievement_" + stAchievement.id);
		ctrl["desc"].Set(stAchievement.desc);
		ctrl["target"].Set(stAchievement.target.Split(',')[dyAchievement.level]);
		return go;
	}

	protected override void OnUpdate(float at)
	{
		base.OnUpdate(at);
		_tempTime -= at;
		if (_tempTime <= 0f) {
			Release();
		}
	}
}

using UnityEngine;

/// <summary>
/// The leader's info popup: avatar, name, level and tap damage. The avatar is chosen in
/// SelectHeadPopup (tempHead holds the choice until the popup closes, then it is saved).
/// </summary>
public class LeaderInfo : BaseUI {
	public static string tempHead;

	public static GameObject ShowLeaderInfo(){
		GameObject go = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject> ("UI/MainGame/LeaderInfoPopup"));
		LeaderInfo li = go.GetComponent<LeaderInfo> ();
		li.gameObject.name = "LeaderInfo";
		li.InitUI ();
		MainGameUIManager.popupPanels.Add (go);
		return li.gameObject;
	}

	private void InitUI(){
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		tempHead = string.Empty;
		PlayerInfo info = GameManager.MGameData.MPlayerInfo;
		StLeaderSkill sls = MonoSingleton<DBManager>.ShareInstance.MStLeaderSkillDB.GetObjectByID (1);
		this ["head"].Set (info.head);
		this ["name"].Set (string.IsNullOrEmpty (info.username) ? sls.name : info.username);
		this ["lv"].Set (MonoSingleton<DBManager>.ShareInstance.MDyLeaderSkillDB.GetObjectByID (1).level);
		this ["dps"].Set (MonoSingleton<GameInput>.ShareInstance._tempClickValue.ToHeString ());
	}

	public void ClickHead(){
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick ();
		SelectHeadPopup.ShowSelectHeadPopup (UpdateHead);
	}

	private void UpdateHead(string head){
		tempHead = head;
		this ["head"].Set (head);
	}

	public void ClickClose(){
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick ();
		if (!string.IsNullOrEmpty (tempHead)) {
			GameManager.MGameData.MPlayerInfo.head = tempHead;
			MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update (GameManager.MGameData.MPlayerInfo);
		}
		Release ();
		// The tutorial opens with this popup; closing it starts the first fight.
		if (GuideManager.ShareInstance.GuideIndex == 0) {
			GuideManager.ShareInstance.SaveGuideIndex (1);
			GuideManager.ShareInstance.GuideShowNext ();
		}
	}

	protected override void OnRelease(){
		base.OnRelease ();
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		tempHead = string.Empty;
		MainGameUIManager.popupPanels.Remove (gameObject);
	}
}

using UnityEngine;

/// <summary>
/// The rebirth popup: shows the artifact points a rebirth gives (one per 10 floors, raised by
/// the rebirth artifacts). Confirming grants them and starts the popup's LeaderPrestigeCtrl,
/// which resets the run and reloads the main scene.
/// </summary>
public class LeaderPrestigeInfo : BaseUI {
	private int artifactPoint;
	private bool confirmed;

	public static GameObject ShowLeaderPrestigeInfo(){
		GameObject go = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject> ("UI/MainGame/LeaderPrestigeInfoPopup"));
		LeaderPrestigeInfo lpi = go.GetComponent<LeaderPrestigeInfo> ();
		lpi.gameObject.name = "LeaderPrestigeInfo";
		lpi.InitUI ();
		return lpi.gameObject;
	}

	private void InitUI(){
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		artifactPoint = GameManager.MGameData.MPlayerInfo.gateLevel / 10;
		artifactPoint += (int)(artifactPoint * MonoSingleton<DBManager>.ShareInstance.MDyArtifactDB._resetPoint);
		this ["artifact"].Set (artifactPoint.ToString ());
	}

	public void ClickPrestige(){
		if (confirmed) {
			return;
		}
		confirmed = true;
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick ();
		MainGameUIManager.isPrestige = true;
		MonoSingleton<GameListener>.ShareInstance.AddArtifact (artifactPoint);
		this ["prestige"].target.gameObject.SetActive (true);
	}

	public void ClickClose(){
		if (confirmed) {
			return;
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick ();
		Release ();
	}

	protected override void OnRelease(){
		base.OnRelease ();
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
	}
}

/*
 * Opens the artifact manual panel under the main UI root, adds it to the popup list, and fills its
 * grid with one entry per artifact record. Each entry reports its selection to Select, which fills
 * the detail area. The GameLogin3D _isShowPanel flag is set in InitUI and cleared in OnRelease,
 * alongside removal from the popup list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArtifactManualUIManager : BaseUI {
	public static ArtifactManualCtrl curArtifact;

	public ArtifactManualUIManager()
	{

	}
	
	public static GameObject ShowArtifactManualUI()
	{
		GameObject panel = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot,
		                                                        Resources.Load<GameObject>("UI/MainGame/ArtifactManualUIPanel"));

		ArtifactManualUIManager com = panel.GetComponent<ArtifactManualUIManager>();
		com.gameObject.name = "ArtifactManualUI";
		com.InitUI ();
		MainGameUIManager.popupPanels.Add (panel);
		return com.gameObject;
	}
	
	protected override void OnRelease()
	{
		base.OnRelease();
		
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		
		MainGameUIManager.popupPanels.Remove(this.gameObject);
	}

	private void InitUI()
	{
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		List<StArtifact> artifacts = MonoSingleton<DBManager>.ShareInstance.MStArtifactDB.GetObjects ();
		foreach(var item in artifacts)
		{
			var com = ArtifactManualCtrl.ShowArtifactManual(this["artifactgrid"].target.gameObject,item,Select);
			// Preselecting the record with id 1 fills the details when the panel opens; without
			// such a record they stay blank.
			if (item.id == 1) {
				com.Select();
			}
		}
	}

	private void Select(StArtifact stArtifact)
	{
		this ["icon"].Set ("artifact_" + stArtifact.id);
		this ["name"].Set (stArtifact.name);
		this ["desc"].Set (stArtifact.desc);
		// effect is a format string, so "Attack +{0}" with basicvalue1 = 5 becomes "Attack +5".
		this ["property"].Set (string.Format(stArtifact.effect,stArtifact.basicvalue1,stArtifact.basicvalue2));
	}
}

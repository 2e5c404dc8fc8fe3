/*
 * Builds one artifact row and fills its labels from a static record and an owned record.
 * ArtifactUIManager works out the upgrade price and passes it in. The upgrade button hands both
 * records back to ArtifactUIManager.Upgrade, which rebuilds the whole list after saving.
 */
using UnityEngine;

/// <summary>
/// One owned artifact in the artifact tab: its level, effect and the points its next level costs.
/// </summary>
public class ArtifactCtrl : BaseUI {
	private StArtifact stArtifact;
	private DyArtifact dyArtifact;

	public static ArtifactCtrl ShowArtifact(GameObject parent, StArtifact _stArtifact, DyArtifact _dyArtifact, int price){
		GameObject go = NGUITools.AddChild(parent, Resources.Load<GameObject> ("UI/MainGame/ArtifactCtrl"));
		ArtifactCtrl ac = go.GetComponent<ArtifactCtrl> ();
		ac.gameObject.name = "Artifact";
		ac.stArtifact = _stArtifact;
		ac.dyArtifact = _dyArtifact;
		ac.InitUI (price);
		ac.UIState = UIDefine.UI_State_Enum.E_Ready;
		return ac;
	}

	private void InitUI(int price){
		this ["icon"].Set ("artifact_" + stArtifact.id);
		this ["name"].Set (stArtifact.name);
		this ["lv"].Set ("Lv." + dyArtifact.level);
		// The first effect value grows linearly from level 1: with basicvalue1 10 and
		// increasevalue1 2, level 3 gives 10 + 2 * 2 = 14.
		float value1 = stArtifact.basicvalue1 + (dyArtifact.level - 1) * stArtifact.increasevalue1;
		float value2 = MonoSingleton<DBManager>.ShareInstance.MStArtifactDB.GetValue2 (stArtifact.id, dyArtifact.level);
		// effect is a composite format string, with value1 as argument 0 and value2 as argument 1.
		this ["effect"].Set (string.Format (stArtifact.effect, value1, value2));
		this ["price"].Set (price);
	}

	public void ClickUpgrade(){
		// This relies on ArtifactUIManager's instance, which is set in its OnAwake.
		ArtifactUIManager.ShareInstance.Upgrade (stArtifact, dyArtifact);
	}
}

/*
 * Builds one artifact entry under a given parent from a prefab and shows that artifact's icon.
 * Which entry is selected is tracked in the shared static ArtifactManualUIManager.curArtifact.
 * Select dims the previously selected entry, highlights this one and passes its record to the
 * callback.
 */
using UnityEngine;
using System;

public class ArtifactManualCtrl : BaseUI {
	private StArtifact stArtifact;
	private Action<StArtifact> onSelect;

	public ArtifactManualCtrl()
	{

	}


	public static ArtifactManualCtrl ShowArtifactManual(GameObject parent, StArtifact _stArtifact,Action<StArtifact> _onSelect)
	{
		GameObject item = NGUITools.AddChild(parent,
		                                                       Resources.Load<GameObject>("UI/MainGame/ArtifactManualCtrl"));

		ArtifactManualCtrl com = item.GetComponent<ArtifactManualCtrl>();
		com.gameObject.name = "ArtifactManual";
		// These fields must be set before InitUI, which reads stArtifact.id.
		com.stArtifact = _stArtifact;
		com.onSelect = _onSelect;
		com.InitUI ();

		return com;
	}

	void InitUI()
	{
		this ["icon"].Set ("artifact_" + stArtifact.id);
	}

	public void Select()
	{
		// Choosing the entry that is already selected returns here, so the callback does not fire
		// again.
		if (ArtifactManualUIManager.curArtifact == GetComponent<ArtifactManualCtrl>()) {
			return;
		}

		if (ArtifactManualUIManager.curArtifact != null) {
			ArtifactManualUIManager.curArtifact.UnSelect();
		}

		ArtifactManualUIManager.curArtifact = gameObject.GetComponent<ArtifactManualCtrl>();
		this ["color"].Set (Color.white);
		onSelect (stArtifact);
	}

	public void UnSelect()
	{
		// Dimmed tint for unselected entries; Select restores white.
		this["color"].Set(new Color(127f/255f,127f/255f,163f/255f));
	}
}

/*
 * Popup that shows an unlocked leader skill's icon and name and stays in
 * MainGameUIManager.popupPanels while open. During guide step 5 it closes itself after 2 seconds
 * and moves the guide on to step 6.
 */
using UnityEngine;
using System.Collections;

public class UnlockSkillPopup : BaseUI {

    public static GameObject ShowUnlockSkillPopup(int id)
	{
		GameObject go=NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/UnlockSkillPopup"));

		UnlockSkillPopup popup=go.GetComponent<UnlockSkillPopup>();
		popup.gameObject.name="UnlockSkillPopup";
		popup.InitUI(id);

		MainGameUIManager.popupPanels.Add(go);
		return popup.gameObject;
	}

	private void InitUI(int id){
		StLeaderSkill skill =MonoSingleton<DBManager>.ShareInstance.MStLeaderSkillDB.GetObjectByID(id);
		// Icon names are zero-based, so skill id 3 uses skill_0_2.
		this["icon"].Set("skill_0_" + (skill.id-1));
		this["name"].Set(skill.name);

		if (GuideManager.ShareInstance.GuideIndex == 5) {
			StartCoroutine(TryWaitClose());
		}
	}
	IEnumerator TryWaitClose(){
		yield return new WaitForSeconds(2);
		ClickClose ();
	}

    public void ClickClose()
    {
		if (GuideManager.ShareInstance.GuideIndex == 5) {
			GuideManager.ShareInstance.SaveGuideIndex (6);
			GuideManager.ShareInstance.GuideShowNext();
		}
        Release();
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        // Removing here keeps popupPanels in step whichever path released the popup.
        MainGameUIManager.popupPanels.Remove(this.gameObject);
    }
}

/*
 * Creates a detail card named DrewHeroCard under the main UI root showing a farmer's icon, quality
 * and name; UpdateCardInfo repaints those fields for another farmer.
 */
using UnityEngine;

public class DrewHeroCard : BaseUI {

	private StFarmer stFarmer;
	
	public static GameObject ShowDrewHeroCard(StFarmer _stFarmer){
		GameObject UI = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/DrewHeroCard"));
		DrewHeroCard script = UI.GetComponent<DrewHeroCard>();
		script.gameObject.name = "DrewHeroCard";
		script.stFarmer = _stFarmer;
		// Must follow the stFarmer assignment, since InitUI reads it.
		script.InitUI();
		return script.gameObject;
	}

	void InitUI(){
		this["icon"].Set("hero_" + ((stFarmer.id-1) % 10+1));
		this["quality"].Set("quality" + stFarmer.quality);
		this["name"].Set(stFarmer.name);
	}

	/// <summary>
	/// Leaves the stored stFarmer unchanged; only the displayed fields change.
	/// </summary>
	public void UpdateCardInfo(StFarmer newStFarmer){
		this["icon"].Set("hero_" + ((newStFarmer.id-1) % 10+1));
		this["quality"].Set("quality" + newStFarmer.quality);
		this["name"].Set(newStFarmer.name);
	}
}

/*
 * Spawns an index-named hero card under a parent showing its farmer's icon and quality;
 * ShowCardInfo pushes that farmer into the popup's shared detail card unless a draw is running.
 */
using UnityEngine;

public class DrawHeroCardCtrl : BaseUI {

	private StFarmer stFarmer;

	public static GameObject ShowHeroCard(GameObject parent, StFarmer _stFarmer, int index){
		GameObject UI = NGUITools.AddChild(parent,  Resources.Load<GameObject>("UI/MainGame/DrawHeroCardCtrl"));
		DrawHeroCardCtrl script = UI.GetComponent<DrawHeroCardCtrl>();
		script.gameObject.name = index.ToString();
		script.stFarmer = _stFarmer;
		script.InitUI();
		return UI;
	}

	void InitUI(){
		// Ids cycle over ten icons: id 13 gives (12 % 10) + 1 = 3, so hero_3.
		this["icon"].Set("hero_" + ((stFarmer.id-1) % 10+1));
		this["quality"].Set("quality" + stFarmer.quality);
	}

	public void ShowCardInfo(){
		if(DrawHeroCardPopup.drewHeroCard != null && DrawHeroCardPopup.isDrawing == false){
			DrawHeroCardPopup.drewHeroCard.GetComponent<DrewHeroCard>().UpdateCardInfo(this.stFarmer);
		}
	}
}

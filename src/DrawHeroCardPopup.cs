using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Hero card draw: a free draw once an hour (PlayerPrefs "freedrawtime", the time of the last free
/// draw) or a draw for diamonds. Each draw gives one hero, more with talent 15; a new hero is
/// unlocked at level 1, a hero already owned counts one more copy. The drawn cards are shown in
/// the grid and the first in the featured card.
/// </summary>
public class DrawHeroCardPopup : BaseUI {

	public static GameObject drewHeroCard;
	public static bool isDrawing = false;

	// Diamonds a paid draw costs; nothing in the game gives the price, so it is plain.
	private const int price = 100;

	public static GameObject ShowDrawHeroCardPopup(){
		GameObject UI = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/DrawHeroCardPopup"));
		DrawHeroCardPopup script = UI.GetComponent<DrawHeroCardPopup>();
		script.gameObject.name = "DrawHeroCardPopup";
		script.UIState = UIDefine.UI_State_Enum.E_Ready;
		script.InitUI();
		MainGameUIManager.popupPanels.Add(UI);
		return UI;
	}

	void InitUI(){
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = true;
		isDrawing = false;
		this["price"].Set(price.ToString());
		UpdateUI();
		GuideManager.ShareInstance.NewGuide7ForCreateHero2(this);
	}

	protected override void OnRelease(){
		base.OnRelease();
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		if(drewHeroCard != null){
			Destroy(drewHeroCard);
			drewHeroCard = null;
		}
		isDrawing = false;
		Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_NewHero);
		MainGameUIManager.popupPanels.Remove(this.gameObject);
		GuideManager.ShareInstance.NewGuide7ForCreateHero4();
	}

	// Seconds until the next free draw; 0 or less means it is free now.
	private int FreeDrawSeconds(){
		string freedrawtime = PlayerPrefs.GetString("freedrawtime");
		return string.IsNullOrEmpty(freedrawtime) ? 0 : 3600 - (int)DateTime.Now.Subtract(Convert.ToDateTime(freedrawtime)).TotalSeconds;
	}

	void UpdateUI(){
		this["diamond"].Set(GameManager.MGameData.MPlayerInfo.diamond.ToString());
		int seconds = FreeDrawSeconds();
		this["freetime"].Set(seconds > 0 ? string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60) : "免费");
		this["free"].Set(seconds <= 0);
	}

	protected override void OnUpdate(float at){
		base.OnUpdate(at);
		UpdateUI();
	}

	public void FreeDraw(){
		if(isDrawing || FreeDrawSeconds() > 0){
			return;
		}
		PlayerPrefs.SetString("freedrawtime", DateTime.Now.ToString());
		MainGameUIManager.ShareInstance.StartCoroutine(MainGameUIManager.ShareInstance.FreeDrawTimer());
		Draw();
		GuideManager.ShareInstance.NewGuide7ForCreateHero3();
	}

	public void DiamondDraw(){
		if(isDrawing){
			return;
		}
		if(GameManager.MGameData.MPlayerInfo.diamond < price){
			InfoPopupPanelCtrl.CreateSelf("提示", "钻石不足");
			return;
		}
		MonoSingleton<GameListener>.ShareInstance.SubDiamond(price);
		DBManager.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
		Draw();
	}

	private void Draw(){
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		List<StFarmer> all = DBManager.ShareInstance.MStFarmerDB.GetObjects();
		GameObject grid = this["cardgrid"].target.gameObject;
		while(grid.transform.childCount > 0){
			GameObject.DestroyImmediate(grid.transform.GetChild(0).gameObject);
		}
		List<StFarmer> drawn = new List<StFarmer>();
		string newHeroName = null;
		int count = (int)GameManager.MGameData.GetDrawHeroSkillTree();
		for(int i = 0; i < count; i++){
			StFarmer st = all[UnityEngine.Random.Range(0, all.Count)];
			// The guided free draw gives hero 13, whose card the lineup guide step points at.
			if(i == 0 && GuideManager.ShareInstance._guideCreateHero == 2){
				st = DBManager.ShareInstance.MStFarmerDB.GetObjectByID(13);
			}
			int level = GameManager.MGameData.GetFarmerCacheLevel(st.id);
			if(level == 0 && newHeroName == null){
				newHeroName = st.name;
			}
			GameManager.MGameData.UpdateFarmerCreate(st.id, level == 0 ? 1 : level);
			drawn.Add(st);
			DrawHeroCardCtrl.ShowHeroCard(grid, st, i);
		}
		grid.GetComponent<UIGrid>().Reposition();
		MonoSingleton<GameInput>.ShareInstance.UpdateHeroData();
		UpdateUI();
		StartCoroutine(ShowDrawing(drawn[0], newHeroName));
	}

	/// <summary>
	/// The featured card flicks through heroes before it stops on the first one drawn; taps on the
	/// small cards wait until it has stopped.
	/// </summary>
	private IEnumerator ShowDrawing(StFarmer first, string newHeroName){
		isDrawing = true;
		if(drewHeroCard == null){
			drewHeroCard = DrewHeroCard.ShowDrewHeroCard(first);
		}
		List<StFarmer> all = DBManager.ShareInstance.MStFarmerDB.GetObjects();
		for(int i = 0; i < 10; i++){
			drewHeroCard.GetComponent<DrewHeroCard>().UpdateCardInfo(all[UnityEngine.Random.Range(0, all.Count)]);
			yield return new WaitForSeconds(0.1f);
			// Closing the popup while the card flicks removes the card.
			if(drewHeroCard == null){
				yield break;
			}
		}
		drewHeroCard.GetComponent<DrewHeroCard>().UpdateCardInfo(first);
		isDrawing = false;
		if(newHeroName != null){
			NewHeroCtrl.CreateSelf(newHeroName);
			yield return new WaitForSeconds(2f);
			Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_NewHero);
		}
	}

	public void ClickClose(){
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		Release();
	}
}

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One hero card in the lineup editor. Tapping an owned hero that is not yet deployed adds it to
/// the end of PlayerInfo.heroconfig (at most 10 heroes).
/// </summary>
public class HeroCardCtrl : BaseUI {

	public StFarmer stFarmer;
	public DyFarmer dyFarmer;
	private Action onAdd;

	public static HeroCardCtrl ShowHeroCard(GameObject parent, StFarmer _stFarmer, DyFarmer _dyFarmer, Action _onAdd){
		GameObject UI = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/HeroCardCtrl"));
		HeroCardCtrl script = UI.GetComponent<HeroCardCtrl>();
		// The card is named by hero id: the press on its "Card" collider finds the card by its
		// parent's name.
		script.gameObject.name = _stFarmer.id.ToString();
		script.stFarmer = _stFarmer;
		script.dyFarmer = _dyFarmer;
		script.onAdd = _onAdd;
		script.UIState = UIDefine.UI_State_Enum.E_Ready;
		script.UpdateUI();
		return script;
	}

	private List<string> GetHeroConfig(){
		List<string> heroConfig = new List<string>(GameManager.MGameData.MPlayerInfo.heroconfig.Split(','));
		heroConfig.Remove(string.Empty);
		return heroConfig;
	}

	public void UpdateUI(){
		this["icon"].Set("hero_" + ((stFarmer.id-1) % 10+1));
		this["quality"].Set("quality" + stFarmer.quality);
		this["name"].Set(stFarmer.name);
		// Heroes not drawn yet are grey; deployed heroes show the lineup mark.
		this["icon"].target.GetComponent<UISprite>().color = dyFarmer.level == 0 ? Color.grey : Color.white;
		this["config"].target.gameObject.SetActive(GetHeroConfig().Contains(stFarmer.id.ToString()));
	}

	public void Add(){
		List<string> heroConfig = GetHeroConfig();
		if(dyFarmer.level == 0 || heroConfig.Contains(stFarmer.id.ToString()) || heroConfig.Count >= 10){
			return;
		}
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		heroConfig.Add(stFarmer.id.ToString());
		GameManager.MGameData.MPlayerInfo.heroconfig = string.Join(",", heroConfig.ToArray());
		DBManager.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
		UpdateUI();
		onAdd();
	}
}

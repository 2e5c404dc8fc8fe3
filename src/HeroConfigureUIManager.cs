/*
 * Runs the hero lineup panel: a card for each hero, plus ten lineup slots drawn from the player's
 * comma-separated heroconfig string of hero ids. ShowHeroConfigureUI creates the panel and calls
 * InitUI, which sets the static instance, paints the slots and builds the cards. OnRelease clears
 * the instance, refreshes the main hero views and unregisters the panel. Removing a slot rewrites
 * and saves heroconfig, then repaints. Update polls touches each frame so that holding a card
 * opens its detail view.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroConfigureUIManager : BaseUI {

	private static HeroConfigureUIManager _instance;
	public static HeroConfigureUIManager ShareInstance{
		get{return _instance;}
	}
	private List<HeroCardCtrl> heroCardList = new List<HeroCardCtrl>();

	#region 战斗阵容显示
	public static List<string> heroConfigList = new List<string>();
	#endregion
	#region
	public HeroCardCtrl _btnCreate13;
	#endregion

	#region 开光按住卡牌出现详细信息
	public static bool cardConfigAnimationIsPlaying = false;		//判断战斗阵容动画
	public static bool infoPanelIsShown = false;					//判断一信息界面
	private float startTime;//按住的初始时间
	[SerializeField]
	private string cardName = string.Empty;//存储卡片对象的名称
	#endregion

	#region 点击时显示阵容和卡片信息栏
	public static GameObject ShowHeroConfigureUI(){
		GameObject heroConfigure = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot,Resources.Load<GameObject>("UI/MainGame/HeroConfigureUIPanel"));
		HeroConfigureUIManager hcuiManager = heroConfigure.GetComponent<HeroConfigureUIManager>();
		hcuiManager.gameObject.name = "HeroConfigureUIPanel";
		hcuiManager.InitUI();
		MainGameUIManager.popupPanels.Add(heroConfigure);
		return hcuiManager.gameObject;
	}
	#endregion

	#region 销毁
	protected override void OnRelease() {
		base.OnRelease();
		_instance = null;
		GameLogin3D.ShareInstance.InitHeros(false);
		HeroUIManager.ShareInstance.UpDataGrid();
		HeroUIManager.ShareInstance.UpdateDpsSelf();
		MainGameUIManager.popupPanels.Remove(this.gameObject);
	}
	#endregion
	#region 初始化
	private void InitUI(){
		_instance = this;
		ShowHeroConfigList();
		ShowHeroCardList();
		GuideManager.ShareInstance.NewGuide7ForCreateHero5(this);
	}
	#endregion
	#region 展示
	private void ShowHeroCardList(){
		List<StFarmer> heroList = DBManager.ShareInstance.MStFarmerDB.GetObjects();
		List<DyFarmer> dyFarmerList = DBManager.ShareInstance.MDyFarmerDB.GetObjects();
		int count = 0;
		for (int i = 0; i < heroList.Count; i++) {
			// Static and dynamic hero rows are paired by list position, and cards are appended in
			// the same order. Remove and PressCard rely on this when they reach a card as
			// heroCardList[id - 1].
			HeroCardCtrl heroCardCtrl = HeroCardCtrl.ShowHeroCard(this["herocardgrid"].target.gameObject,heroList[i],dyFarmerList[i],ShowHeroConfigList);
			if(heroList[i].id == 13){
				_btnCreate13 = heroCardCtrl;
			}
			heroCardList.Add(heroCardCtrl);
			// Only heroes with a non-zero level are counted, so the label shows that count over
			// all heroes, for example 4/20.
			if(dyFarmerList[i].level != 0){
				count += 1;
			}
		}
		this["heronum"].Set(count + "/" + heroList.Count);
		infoPanelIsShown = false;
	}
	#endregion
	#region 战斗阵容展示
	public void ShowHeroConfigList(){
		string[] arrayHeroConfig = GameManager.MGameData.MPlayerInfo.heroconfig.Split(',');
		heroConfigList = new List<string>(arrayHeroConfig);
		// An empty heroconfig still splits into one empty entry, so this check is what sends it to
		// the branch that dims all ten slots.
		if(!string.IsNullOrEmpty(GameManager.MGameData.MPlayerInfo.heroconfig)) {//游戏开始后阵容不为空
			if(arrayHeroConfig.Length != 0){//游戏开始后阵容卡片张数不为0
				for (int i = 0; i < 10; i++) {
					// Slots past the lineup's length are tinted nearly transparent black and lose
					// their collider so they cannot be tapped.
					if(arrayHeroConfig.Length <= i){//游戏开始后阵容卡片小于10张；为空
						this["heropoint"].target.transform.GetChild(i).GetComponent<UISprite>().color = new Color(0,0,0,47f/255f);
						this["heroquality"].target.transform.GetChild(i).GetComponent<UISprite>().color = new Color(0,0,0,47f/255f);
						this["heropoint"].target.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
					}else{
						this["heropoint"].target.transform.GetChild(i).GetComponent<UISprite>().color = new Color(1f,1f,1f,1f);
						// Ids run in blocks of ten: (id - 1) % 10 + 1 picks the portrait and (id -
						// 1) / 10 + 1 the quality frame. So id 23 shows hero_3 with quality3, and
						// id 10 shows hero_10 with quality1.
						this["heropoint"].target.transform.GetChild(i).GetComponent<UISprite>().spriteName = "hero_" + ((int.Parse(heroConfigList[i])-1)%10 + 1);
						this["heropoint"].target.transform.GetChild(i).GetComponent<BoxCollider>().enabled = true;
						this["heroquality"].target.transform.GetChild(i).GetComponent<UISprite>().color = new Color(1f,1f,1f,1f);
						this["heroquality"].target.transform.GetChild(i).GetComponent<UISprite>().spriteName = "quality" + ((int.Parse(arrayHeroConfig[i])-1)/10 +1);
					}
				}
			}else{
				for(int i = 0; i < 10; i ++){
					this["heropoint"].target.transform.GetChild(i).GetComponent<UISprite>().color = new Color(0,0,0,47f/255f);
					this["heroquality"].target.transform.GetChild(i).GetComponent<UISprite>().color = new Color(0,0,0,47f/255f);
					this["heropoint"].target.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
				}
			}
		}else{
			for(int i = 0; i < 10; i ++){
				this["heropoint"].target.transform.GetChild(i).GetComponent<UISprite>().color = new Color(0,0,0,47f/255f);
				this["heroquality"].target.transform.GetChild(i).GetComponent<UISprite>().color = new Color(0,0,0,47f/255f);
				this["heropoint"].target.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
	#endregion
	#region 战斗阵容移除
	public void Remove(GameObject slot){
		// Slot objects are named by their 1-based position in the lineup.
		int index = int.Parse(slot.name);
		string[] heroconfig = GameManager.MGameData.MPlayerInfo.heroconfig.Split(',');
		heroConfigList = new List<string>(heroconfig);
		int removedId = 0;
		string newConfig = string.Empty;
		// Example: heroconfig "3,7,12" with slot "2" gives removedId 7. The rebuilt string becomes
		// "3,12" once the trailing comma is cut, while a one-entry lineup simply becomes empty.
		if(heroConfigList.Count == 1){
			newConfig = string.Empty;
			removedId = int.Parse(heroConfigList[0]);
			heroConfigList.Clear();
		}else{
			for (int n = 0; n < heroConfigList.Count; n++) {
				if(n == index -1){
					removedId = int.Parse(heroConfigList[n]);
					heroConfigList.Remove(heroConfigList[n]);
				}
			}
			for (int j = 0; j < heroConfigList.Count; j++) {
				newConfig += heroConfigList[j];
				newConfig += ",";
			}
			newConfig = newConfig.Substring(0,newConfig.Length-1);
		}
		GameManager.MGameData.MPlayerInfo.heroconfig = newConfig;
		// The new lineup is saved before the removed hero's card and the slots are repainted.
		DBManager.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
		heroCardList[removedId - 1].UpdateUI();
		ShowHeroConfigList();
		NGUITools.AddChild(this["heropoint"].target.transform.GetChild(index - 1).gameObject,Resources.Load<GameObject>("Effects/UI/Effect_RemoveCardConfig"));
	}
	#endregion
	#region 按住卡片0.25秒弹出详细信息
	#region 按钮事件
	//点击上阵栏启动
	void PressCard(){
		if(infoPanelIsShown) return;
		if(Input.touchCount <= 0) return;
		// Only the first touch is read, and only while it has just begun or is held still; moving
		// or lifting it clears the tracked card.
		if(Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary){
			RaycastHit hit; 
			Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.GetTouch(0).position);
			// The ray reaches 100 units on the Card layer only; the hit collider's parent is named
			// with the card's 1-based index.
			LayerMask mask = 1 << LayerMask.NameToLayer("Card");
			if (Physics.Raycast(ray, out hit,100,mask)) {
				if(hit.collider.tag.Equals("Card")){
					// The timer restarts only when a different card is touched, so holding the
					// same card keeps accumulating time.
					if(string.IsNullOrEmpty(cardName) || !(cardName.Equals(hit.collider.transform.parent.name))){
						cardName = hit.collider.transform.parent.name;
						startTime = Time.time;//初始化时间
					}
				}
			}else{
				cardName = string.Empty;
				startTime = 0;
			}
		}else{
			cardName = string.Empty;
			startTime = 0;
		}
		// After 0.25 seconds on one card the detail view opens, but only for a hero with a
		// non-zero level. infoPanelIsShown then blocks further openings while it stays true, and
		// the tracking state is cleared.
		if(startTime != 0 && 
		 	!string.IsNullOrEmpty(cardName) && 
		   Time.time - startTime >= 0.25f && !infoPanelIsShown){
			StFarmer stFarmer = heroCardList[int.Parse(cardName) - 1].stFarmer;
			DyFarmer dyFarmer = heroCardList[int.Parse(cardName) - 1].dyFarmer;
			if(dyFarmer.level != 0){
				infoPanelIsShown = true;
				int cachelevel = GameManager.MGameData.GetFarmerCacheLevel(stFarmer.id);
				HeroInfo.ShowHeroInfo(stFarmer,cachelevel,dyFarmer);		
				cardName = string.Empty;
				startTime = 0;
			}
		}
	}
	#endregion
	void Update(){
		PressCard();
	}
	#endregion
	#region 按钮点击事件
	public void CloseClick() {
		// The guide step is advanced before the panel is released.
		GuideManager.ShareInstance.NewGuide7ForCreateHero6();
		Release();
	}
	#endregion
}

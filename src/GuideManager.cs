/*
 * Runs a step-by-step tutorial over the game's UI, keyed by an integer step index stored in
 * PlayerPrefs. RealGuideStart rebuilds the screen for the saved step when play begins.
 * GuideShowNext shows the current step after the index moves on, and the public Next, Last and End
 * methods are called from the UI to move within a step. Most steps raise the mask, clone a target
 * button into the container and show one hand from _hands; the step's teardown destroys the
 * clones. GuideShowStart pays an offline coin reward, and the NewGuide7ForCreateHero methods run a
 * hero-creation sub-guide on their own counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GuideManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the most recently awakened instance, so ShareInstance returns null until
	/// some Awake has run.
	/// </summary>
	private static GuideManager _instance;
	public static GuideManager ShareInstance {
		get {
			return _instance;
		}
	}
	/// <summary>
	/// Loaded from the "guideEatCanon" pref in Awake; GuideElevenEnd writes 0 back to both the pref
	/// and this field.
	/// </summary>
	public int _guideEatCanon = 0;
	/// <summary>
	/// Counter for the hero-creation sub-guide. Each NewGuide7ForCreateHero step runs only at its
	/// own value (0 through 5) and then increments it. Only the last step saves it, as 6, so a
	/// restart partway through the chain reloads 0.
	/// </summary>
	public int _guideCreateHero = 0;
	/// <summary>
	/// Current tutorial step; it holds -1 until Awake loads it from the Tags.TagGuide pref, which
	/// defaults to 0.
	/// </summary>
	private int _guideIndex = -1;
	/// <summary>
	/// This field and the next two are loaded from their Tags prefs in Awake; this class never
	/// reads or changes them afterwards.
	/// </summary>
	public int _guideCanShow = 0;	
	public int _guideEquipShow = 0;	
	public int _guideArtifactShow = 0;
	/// <summary>
	/// Set to true by GuideTwo and never cleared in this class.
	/// </summary>
	public bool _firstZombie;
	public UITexture _texture;
	private NewHeroCtrl _jumpBtn;
	/// <summary>
	/// 手指结点
	/// </summary>
	[SerializeField]
	private List<Transform> _hands = new List<Transform>();

	/// <summary>
	/// The setter changes only the in-memory step and saves nothing; SaveGuideIndex is the method
	/// that writes the pref.
	/// </summary>
	public int GuideIndex {
		get {
			return _guideIndex;
		}
		set {
			this._guideIndex = value;
		}
	}

	/// <summary>
	/// Moves the stored step forward only: it reloads the pref and writes index only when index is
	/// larger. Example: with 5 stored, SaveGuideIndex(3) leaves the pref at 5 and sets _guideIndex
	/// to 5, dropping any unsaved in-memory value. SaveGuideIndex(6) stores 6 and uses it.
	/// </summary>
	public void SaveGuideIndex(int index)
	{
		this._guideIndex = PlayerPrefs.GetInt (Tags.TagGuide,0);
		if (_guideIndex < index) {
			PlayerPrefs.SetInt (Tags.TagGuide, index);
			_guideIndex = index;
		}
	}
	
	/// <summary>
	/// Parent for the button clones shown during a step; each step's teardown destroys its
	/// children.
	/// </summary>
	private GameObject _container;
	/// <summary>
	/// Reassigned in Awake by child name, so a value set in the Inspector is replaced.
	/// </summary>
	public GameObject _mask;
	
	void Awake()
	{
		_guideEatCanon = PlayerPrefs.GetInt ("guideEatCanon", 0);
		_guideCreateHero = PlayerPrefs.GetInt ("isGuideCreateHero", 0);
		_instance = this;
		_texture.gameObject.SetActive (false);
		_guideIndex = PlayerPrefs.GetInt(Tags.TagGuide, 0);
		_guideCanShow = PlayerPrefs.GetInt(Tags.TagCanGuide, 0);
		_guideEquipShow = PlayerPrefs.GetInt(Tags.TagEquipGuide, 0);
		_guideArtifactShow = PlayerPrefs.GetInt(Tags.TagArtifactGuide, 0);
		
		// Awake requires children named "mask", "container" and "Jump" under this transform, and a
		// NewHeroCtrl on "Jump"; a missing one throws here.
		_mask = transform.Find("mask").gameObject;
		_mask.SetActive(false);
		
		_container = transform.Find("container").gameObject;

		_jumpBtn = transform.Find ("Jump").gameObject.GetComponent<NewHeroCtrl> ();
		// With flag false, ActiveJumpBtn only hides the button and skips the database lookup, so
		// heroId 0 is never used.
		ActiveJumpBtn (false,0);
	}
	
	/// <summary>
	/// Shows the current step after the index has advanced. Unlike RealGuideStart, it has no branch
	/// for 8, 9 or 14 and no fallback, so those indices and any index above 18 do nothing. It also
	/// leaves AutoAttack as it is.
	/// </summary>
	public void GuideShowNext()
	{
		if (GuideIndex == 0) {
			GuideOne ();
		}else if (GuideIndex == 1) {
			GuideTwo ();
		}else if (GuideIndex == 2) {
			GuideThree ();
		}else if (GuideIndex == 3) {			
			GuideFour ();
		}else if (GuideIndex == 4) {
			GuideFive ();
		}else if (GuideIndex == 5) {
			GuideSix ();
		}else if (GuideIndex == 6) {
			GuideSeven ();
		}else if (GuideIndex == 7) {
			GuideEight ();
		}else if (GuideIndex == 10) {			
			GuideEleven ();
		}else if (GuideIndex == 11) {
			GuideElevenEnd ();
		}else if (GuideIndex == 12) {
			GuideTwelve ();
		}else if (GuideIndex == 13) {
			GuideThri ();
		}else if (GuideIndex == 15) {
			GuideFourTeen ();
		}else if (GuideIndex == 16) {
			GuideFiveTeen ();
		}else if (GuideIndex == 17) {
			// Step 17 closes the guide. It does the same screen setup as EndGuide, but opens mini
			// panel "1" only if that panel is not already showing.
			HideHands ();
			MainGameUIManager.ShareInstance.gameObject.SetActive (true);
			MainGameUIManager.ShareInstance.ActiveButtomRight (true);
			MainGameUIManager.ShareInstance.ShowEnableTouch (5);
			MainGameTitleManager.ShareInstance.ActiveLeftButton (true);
			LeaderUIManager.ShareInstance.ShowLastHand ();
			if (!MainGameUIManager.ShareInstance.HaveShowPanel ("1")) {
				MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
			}
		}else if(GuideIndex == 18) {
			MainGameUIManager.ShareInstance.gameObject.SetActive(true);
			MainGameUIManager.ShareInstance.ActiveButtomRight (true);
			if (!MainGameUIManager.ShareInstance.HaveShowPanel ("1")) {
				MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
			}
			MainGameUIManager.ShareInstance.ShowEnableTouch (5);
			MainGameTitleManager.ShareInstance.ActiveLeftButton (true);
		}
	}

	/// <summary>
	/// 离线引导逻辑
	/// </summary>
	/// <returns></returns>
public bool GuideShowStart()
	{
		// Returns false only when the offline reward panel was opened; otherwise it returns true
		// so the caller can go on. An empty lastQuitTime, or a quit time that is not in the past,
		// returns true without changing the stored time.
		PlayerInfo playerInfo = GameManager.MGameData.MPlayerInfo;
		if(string.IsNullOrEmpty(playerInfo.lastQuitTime))
			return true;

		string lastTime = playerInfo.lastQuitTime;
		
		// Convert.ToDateTime parses with the current culture, the same form that
		// DateTime.Now.ToString() writes below. A stored string that does not parse throws
		// FormatException.
		double deltaTime = (DateTime.Now.Subtract(Convert.ToDateTime(lastTime))).TotalSeconds;
		if(deltaTime <= 0)
			return true;
		
		DebugEx.Log("离线时间:"+deltaTime);
		
		// A gap under 120 seconds pays nothing, but it still resets lastQuitTime, so the next gap
		// is measured from now and short gaps do not add up.
		if(deltaTime >= 120)
		{
			int gateLevel = GameManager.MGameData.MPlayerInfo.gateLevel;
			int minitLevel = GameManager.MGameData.MPlayerInfo.minutiaLevel;
			
			UpgradeData upgrade = GameManager.MGameData.GetUpgradeDataByLevel(gateLevel);
			BigInteger oneHitCoin =upgrade.zombieCoin;

			int hitCount =1 ;
			// One kill is counted per full 120 s, capped at 240 from 8 hours on; 28800 / 120 is
			// exactly 240, so the cap meets the formula at its edge. Example: 600 s gives 5 kills
			// and 30000 s gives 240.
			if(deltaTime >= 8 * 60 * 60) {//离线超过8小时
				hitCount = 240;
			}else{
				hitCount = (int)(deltaTime / (120.0));
			}			

			if(hitCount <= 0){
				hitCount = 1;
			}
			
			DebugEx.Log("杀死"+hitCount+"数");

			// The shown amount is computed with BigNumber from decimal strings, while the coins
			// added use BigInteger; both come to zombieCoin × hitCount. Example: zombieCoin 50
			// with 5 kills shows and adds 250.
			BigNumber num = new BigNumber(oneHitCoin.ToString() + ".0") * new BigNumber(hitCount.ToString() + ".0");
			Singleton<UIManager>.ShareInstance.OpenUI(UIDefine.UI_Type_Enum.E_OfflinePanel, false,num.ToHeString());
			GameManager.MGameData.UpdateCoinOrDiamond(GameManager.MGameData.MPlayerInfo.coin + (oneHitCoin * new BigInteger(hitCount.ToString(), 10)), -1);
			// The quit time is reset before saving so the same gap is not paid a second time.
			playerInfo.lastQuitTime = DateTime.Now.ToString();
			MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
			return false;
		}else
		{
			DebugEx.Log("时间太短没有奖励");
			playerInfo.lastQuitTime = DateTime.Now.ToString();
			MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update(GameManager.MGameData.MPlayerInfo);
			return true;
		}
	}
	
	private int[] AddLevel(int gateLevel,int minutiaLevel,int count)
	{
		if(count > 100)
		{
			AddLevel(gateLevel,minutiaLevel,100);
		}else if(count > 0)
		{
			if(gateLevel%5 == 0 && minutiaLevel>9)
			{
				minutiaLevel = 9;
			}else
			{
				minutiaLevel ++;
				
				if(minutiaLevel>9)
				{
					minutiaLevel = 0;
					gateLevel ++ ;
				}
				AddLevel(gateLevel,minutiaLevel,count-1);
			}
		}
		
		return new int[]{gateLevel,minutiaLevel};
	}
	
	/// <summary>
	/// Rebuilds the screen for the saved step when play begins. Steps below 3 turn auto attack off
	/// and later steps turn it on, and UpdateAutoClick then refreshes the UI to match. Steps 8, 11
	/// and 14 get a fixed UI setup inline. Any index outside 0 to 17 falls through to the full
	/// normal UI.
	/// </summary>
	public void RealGuideStart()
	{
		if (GuideIndex < 3) {
			MonoSingleton<BoardData>.ShareInstance.buffs.AutoAttack = false;
		} else {
			MonoSingleton<BoardData>.ShareInstance.buffs.AutoAttack = true;
		}
		MainGameUIManager.ShareInstance.UpdateAutoClick ();

		if (GuideIndex == 0) {//出生
			GuideOne ();
		}else if (GuideIndex == 1) {//挨打
			GuideTwo ();
		}else if (GuideIndex == 2) {//打死
			GuideThree ();
			// Only this path also has GameLogin3D set up its first zombie; GuideShowNext does not
			// do this for step 2.
			MonoSingleton<GameLogin3D>.ShareInstance.InitZombieFirst();
		}else if (GuideIndex == 3) {//双击
			GuideFour();
		}else if (GuideIndex == 4) {//武器
			GuideFive();
		}else if (GuideIndex == 5) {//技能
			GuideSix();
		}else if (GuideIndex == 6) {//主动技能
			GuideSeven();
		}else if (GuideIndex == 7) {//成就
			GuideEight();
		}else if(GuideIndex == 8){
			MainGameUIManager.ShareInstance.gameObject.SetActive(true);
			MainGameUIManager.ShareInstance.ActiveButtomRight(true);
			MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
			MainGameUIManager.ShareInstance.ShowEnableTouch(1);
			MainGameTitleManager.ShareInstance.ActiveLeftButton (2);
		}else if(GuideIndex == 9){
			GuideTen();
		} else if (GuideIndex == 10) {//升级
			GuideEleven();
		} else if (GuideIndex == 11) {
			MainGameUIManager.ShareInstance.gameObject.SetActive(true);
			MainGameUIManager.ShareInstance.ActiveButtomRight (true);
			MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
			MainGameUIManager.ShareInstance.ShowEnableTouch(5);
			MainGameTitleManager.ShareInstance.ActiveLeftButton (false);
			// Step 11 turns the left buttons off, then turns the two title buttons btnobj1 and
			// btnobj2 back on one by one.
			MainGameTitleManager.ShareInstance ["btnobj1"].target.gameObject.SetActive (true);
			MainGameTitleManager.ShareInstance ["btnobj2"].target.gameObject.SetActive (true);
		} else if (GuideIndex == 12) {
			GuideTwelve();
		} else if (GuideIndex == 13) {
			GuideThri();
		} else if (GuideIndex == 14) {
			MainGameUIManager.ShareInstance.gameObject.SetActive(true);
			MainGameUIManager.ShareInstance.ActiveButtomRight (true);
			MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
			MainGameUIManager.ShareInstance.ShowEnableTouch(5);
			MainGameTitleManager.ShareInstance.ActiveLeftButton (true);
		} else if (GuideIndex == 15) {
			GuideFourTeen();
		}else if(GuideIndex == 16){
			GuideFiveTeen();
		}else if(GuideIndex == 17){
			EndGuide();
		}else{
			MainGameUIManager.ShareInstance.gameObject.SetActive(true);
			MainGameUIManager.ShareInstance.ActiveButtomRight(true);
			MainGameUIManager.ShareInstance.ShowMiniSubPanel("1");
			MainGameUIManager.ShareInstance.ShowEnableTouch(5);
			MainGameTitleManager.ShareInstance.ActiveLeftButton(true);
		}
	}


	/// <summary>
	/// Hides the main UI and the left buttons and shows the leader info.
	/// </summary>
	private void GuideOne()
	{
		MainGameUIManager.ShareInstance.gameObject.SetActive (false);
		LeaderInfo.ShowLeaderInfo ();
		MainGameTitleManager.ShareInstance.ActiveLeftButton(false);
	}

	/// <summary>
	/// Prepares the first fight. It resets the spawned-enemy count and fills BoardData's temporary
	/// zombie and boss HP and coins from the upgrade row for the current gate level. Zombie HP and
	/// coin pass through BigNumber.ToIntString and back into BigInteger. The boss coin is twice the
	/// zombie coin; for example, zombieCoin 30 gives 60.
	/// </summary>
	private void GuideTwo(){
		MonoSingleton<BoardData>.ShareInstance._haveCreateEnemyCount = 0;
		MainGameUIManager.ShareInstance.gameObject.SetActive (false);
		int levelNow = GameManager.MGameData.MPlayerInfo.gateLevel;
		UpgradeData upgrade = GameManager.MGameData.GetUpgradeDataByLevel(levelNow);
		BigInteger hp = upgrade.zombieHp;
		MonoSingleton<BoardData>.ShareInstance._tempZombieHP = new BigInteger(new BigNumber(hp.ToString()).ToIntString(), 10);
		BigInteger hp1 = upgrade.bossHp;
		MonoSingleton<BoardData>.ShareInstance._tempBossHP = hp1;
		MonoSingleton<BoardData>.ShareInstance._tempZombieCoin = new BigInteger(new BigNumber(upgrade.zombieCoin.ToString()).ToIntString(), 10);
		MonoSingleton<BoardData>.ShareInstance._tempBossCoin = new BigInteger((new BigNumber(upgrade.zombieCoin.ToString()) * new BigNumber("2.0")).ToIntString(), 10);
		// _maxHp is a new BigInteger built from _curHp, not the same reference. The HP-change
		// message is sent only after both are set, so listeners read the new values.
		MonoSingleton<BoardData>.ShareInstance._curHp = MonoSingleton<BoardData>.ShareInstance._tempZombieHP;
		MonoSingleton<BoardData>.ShareInstance._maxHp = new BigInteger(MonoSingleton<BoardData>.ShareInstance._curHp);
		Singleton<MessageManager>.ShareInstance.SendMessage(new MessageInfo(UIDefine.Message_Type_Enum.E_HP_Change.ToString(), this));
		MonoSingleton<GameLogin3D>.ShareInstance._state = Logic_State_Enum.E_Normal;
		ShowHand(1);
		_firstZombie = true;
		MainGameTitleManager.ShareInstance.ActiveLeftButton (false);
	}

	/// <summary>
	/// Shows the main UI without its bottom-right buttons, sets ShowEnableTouch to -1 and shows
	/// hand 2.
	/// </summary>
	private void GuideThree()//打死怪
	{
		MainGameUIManager.ShareInstance.gameObject.SetActive(true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (false);
		MainGameUIManager.ShareInstance.ShowEnableTouch (-1);
		ShowHand (2);
		MainGameTitleManager.ShareInstance.ActiveLeftButton (false);
	}

	/// <summary>
	/// Set by GuideNineNext and never cleared or saved, so it lasts only as long as this object.
	/// </summary>
	private bool _guideNinePassed = false;
	/// <summary>
	/// Removes the step-three hand and switches ShowEnableTouch to 1.
	/// </summary>
	public void HideGuideThree()
	{
		HideHands ();
		MainGameUIManager.ShareInstance.ShowEnableTouch(1);
	}

	private void GuideFour()
	{
		HideHands ();
		MainGameUIManager.ShareInstance.gameObject.SetActive (true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (true);
		MainGameUIManager.ShareInstance.ShowEnableTouch (0);
		MainGameTitleManager.ShareInstance.ActiveLeftButton (false);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
		LeaderUIManager.ShareInstance.ShowHand (0);
		// Every zombie on the board is switched to idle.
		for (int i = 0; i < MonoSingleton<BoardData>.ShareInstance.Zombies.Count; i ++) {
			MonoSingleton<BoardData>.ShareInstance.Zombies[i].ChangeIdle();
		}
	}

	private void GuideFive()
	{
		MainGameUIManager.ShareInstance.gameObject.SetActive (true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (true);
		MainGameTitleManager.ShareInstance.ActiveLeftButton (false);
		LeaderUIManager.ShareInstance.HideHand (0);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("2");
		MainGameUIManager.ShareInstance.ShowEnableTouch (1);
		HideHands ();
		HeroUIManager.ShareInstance.ShowHand (0);
	}

	private void GuideSix()
	{
		// The step runs only when leader skill 1 exists and is below level 5; otherwise it shows
		// nothing.
		DyLeaderSkill dyLeaderSkill = MonoSingleton<DBManager>.ShareInstance.MDyLeaderSkillDB.GetObjectByID(1);
		if (dyLeaderSkill != null && dyLeaderSkill.level < 5) {
			MainGameUIManager.ShareInstance.gameObject.SetActive (true);
			MainGameUIManager.ShareInstance.ActiveButtomRight (true);
			MainGameUIManager.ShareInstance.ShowEnableTouch (1);
			MainGameTitleManager.ShareInstance.ActiveLeftButton (false);
			MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
			// The delayed hand runs on CtripManager's coroutine host, so it still fires if this
			// GameObject is deactivated within the 0.2 s.
			MonoSingleton<CtripManager>.ShareInstance.StartCoroutine (WaitShowSixHand ());
		}
	}

	private IEnumerator WaitShowSixHand()
	{
		yield return new WaitForSeconds (0.2f);
		LeaderUIManager.ShareInstance.ShowHand (0);
	}

	private void GuideSeven()
	{
		HideHands ();
		HeroUIManager.ShareInstance.HideHand (0);
		MainGameUIManager.ShareInstance.gameObject.SetActive (true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (false);
		MainGameTitleManager.ShareInstance.ActiveLeftButton (false);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
		MainGameUIManager.ShareInstance.ShowEnableTouch (1);
		ShowHand (3);
		base.StartCoroutine (ClickUseSkill ());
	}
	private IEnumerator ClickUseSkill()
	{
		yield return new WaitForSeconds (2f);
		// After 2 s, the third leader skill is used automatically, but only when the list has at
		// least three entries and that entry's typeSelf is 0.
		if (MainGameUIManager.ShareInstance.leaderSkillList != null && MainGameUIManager.ShareInstance.leaderSkillList.Count > 2 && MainGameUIManager.ShareInstance.leaderSkillList[2].typeSelf == 0) {
			MainGameUIManager.ShareInstance.leaderSkillList[2].Use();
		}
	}
	/// <summary>
	/// Marks achievement 3 with value 1, raises the mask, clones title button btnobj1 into the
	/// container at (-501, 578) in container space and shows hand 4.
	/// </summary>
	private void GuideEight()
	{
		CloseLeftPopup ();
		_mask.gameObject.SetActive (true);
		AchievementUIManager.UpdateAchievementState (3, new BigInteger (1));
		GameObject go = MainGameTitleManager.ShareInstance ["btnobj1"].target.gameObject;
		GameObject temp = NGUITools.AddChild (_container, go);
		temp.transform.localPosition = new Vector3 (-501f, 578f, 0f);
		temp.SetActive (true);

		HideHands ();
		MainGameUIManager.ShareInstance.gameObject.SetActive (true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (true);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
		MainGameUIManager.ShareInstance.ShowEnableTouch (1);
		MainGameTitleManager.ShareInstance.ActiveLeftButton (2);
		ShowHand (4);
	}

	public void GuideEightNext()
	{
		HideHands ();
		_mask.gameObject.SetActive (true);
		// Unity defers Destroy to the end of the frame, so childCount stays the same through this
		// loop and every child is visited.
		for(int i =0;i<_container.transform.childCount;i++)
		{
			Destroy(_container.transform.GetChild(i).gameObject);
		}
		// Clones the reward button of the third achievement control, so _achievementCtrls must
		// hold at least three entries.
		GameObject header = AchievementUIManager.ShareInstance._achievementCtrls [2].gameObject.transform.Find ("btn_reward").gameObject;
		GameObject temp1 = NGUITools.AddChild (_container, header);
		temp1.transform.localPosition = new Vector3 (325, 300, 0f);
		ShowHand (5);
	}

	public void GuideEightEnd()
	{
		HideHands ();
		_mask.gameObject.SetActive (false);
		for(int i =0;i<_container.transform.childCount;i++)
		{
			Destroy(_container.transform.GetChild(i).gameObject);
		}
	}
	public void GuideNine()
	{
		// _guideNinePassed is set by GuideNineNext, so after that point this step never rebuilds its
		// overlay.
		if (_guideNinePassed) {
			return;
		}

		// A non-empty container means clones are already up, so repeated calls add nothing until
		// some teardown clears it.
		if (_container.transform.childCount == 0) {
			HideHands();
			MainGameUIManager.ShareInstance.gameObject.SetActive (true);
			MainGameUIManager.ShareInstance.ActiveButtomRight (true);
			MainGameUIManager.ShareInstance.ShowEnableTouch (1);
			MainGameTitleManager.ShareInstance.ActiveLeftButton (false);

			MainGameTitleManager.ShareInstance ["btnobj1"].target.gameObject.SetActive (true);
			MainGameTitleManager.ShareInstance ["btnobj2"].target.gameObject.SetActive (true);
			
			ShowHand(6);
			
			_mask.gameObject.SetActive(true);
			// GameObject.Find returns only active objects, so the daily-task button must be active
			// at this exact path; its clone goes to (-501, 744).
			GameObject go = GameObject.Find("MainGameTitle/top/DailyTask");
			
			GameObject temp = NGUITools.AddChild(_container, go);
			temp.transform.localPosition = new Vector3(-501f, 744f, 0f);
			temp.SetActive(true);
		}
	}
	
	public void GuideNineNext()
	{
		HideHands ();
		_mask.gameObject.SetActive (false);
		for(int i =0;i<_container.transform.childCount;i++)
		{
			Destroy(_container.transform.GetChild(i).gameObject);
		}
		_guideNinePassed = true;
		// The overlay is removed and the flag is set before hand 7 shows, so later GuideNine calls
		// return at once.
		ShowHand (7);
	}
	public void GuideNineEnd()
	{
		HideHands ();
	}

	private void GuideTen()
	{
		HideHands ();
		MainGameUIManager.ShareInstance.gameObject.SetActive (true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (true);
		MainGameUIManager.ShareInstance.ShowEnableTouch (1);
		MainGameTitleManager.ShareInstance.ActiveLeftButton (false);
		MainGameTitleManager.ShareInstance ["btnobj1"].target.gameObject.SetActive (true);
		MainGameTitleManager.ShareInstance ["btnobj2"].target.gameObject.SetActive (true);
	}

	/// <summary>
	/// Closes the left popups and raises the mask right away; the rest of the step runs in
	/// WaitEleven after one second.
	/// </summary>
	private void GuideEleven()
	{
		CloseLeftPopup ();
		_mask.SetActive (true);
		base.StartCoroutine (WaitEleven ());
	}

	private IEnumerator WaitEleven()
	{
		yield return new WaitForSeconds (1f);
		// Drops six bags and makes sure materials with st_id 1 to 6 each hold at least 1. A null
		// result inserts a row with num 1, an existing row with num 0 or less is raised to 1, and
		// positive counts are left as they are.
		for(int i =1;i<=6;i++)
		{
			GameObject obj = GameObjectPool.ShareInstance.Create (Pool_Type_Enum.E_Bag);
			BagDropCtrl bagDropCtrl = obj.GetComponent<BagDropCtrl>();
			obj.transform.position = new Vector3(-0.002f, -5.686f, 12.92f) + new Vector3(0,-0.2f,0);
			bagDropCtrl.DropSelf();
			List<DyMaterial> l = MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.GetObjectsBywheresql(" st_id=" + i);
			if (l == null) {
					DyMaterial dm = new DyMaterial();
					dm.st_id = i;
					dm.num = 1;
					MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Insert (dm);
			} else {
				DyMaterial dm = l[0];
				if(dm.num <= 0)
				{
					dm.num = 1;
					MonoSingleton<DBManager>.ShareInstance.MDyMaterialDB.Update(dm);
				}
			}
		}
		MainGameUIManager.ShareInstance.gameObject.SetActive (true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (true);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("3");
		MainGameUIManager.ShareInstance.ShowEnableTouch(5);
		MainGameTitleManager.ShareInstance ["btnobj1"].target.gameObject.SetActive (true);
		MainGameTitleManager.ShareInstance ["btnobj2"].target.gameObject.SetActive (true);
		// Clones the can panel's make button at (310, -435) and shows hand 8 with the mask raised.
		GameObject go = MainGameUIManager.ShareInstance._canUIManager.transform.Find ("root/scroll/bar/btn_make").gameObject;
		GameObject back = NGUITools.AddChild (_container, go);
		back.transform.localPosition = new Vector3 (310, -435, 0f);
		ShowHand(8);
		_mask.SetActive(true);
	}
	public void GuideElevenNext()
	{
		HideHands ();
		_mask.SetActive (false);
		for(int i =0;i<_container.transform.childCount;i++)
		{
			Destroy(_container.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Expects CanMakerPopup to be open, since GameObject.Find finds only active objects. The mask
	/// stays down while hand 9 shows over the cloned button.
	/// </summary>
	public void GuideElevenLast()
	{
		_mask.SetActive (false);
		GameObject go = GameObject.Find ("CanMakerPopup/InfoPanel/canmaker/scroll/cans/CanMaker/btn_make");
		GameObject back = NGUITools.AddChild (_container, go);
		back.transform.localPosition = new Vector3 (350, 69, 0f);

		ShowHand (9);
	}
	
	public void GuideElevenEnd()
	{
        CloseLeftPopup();
		HideHands();
		_mask.SetActive (false);
		for(int i =0;i<_container.transform.childCount;i++)
		{
			Destroy(_container.transform.GetChild(i).gameObject);
		}
		// Clears the canon flag in both the pref and the field; ShareInstance is this object once
		// Awake has run.
		PlayerPrefs.SetInt ("guideEatCanon",0);
		ShareInstance._guideEatCanon = 0;
	}

	public void GuideElevenEnd2()
	{
		// Does nothing unless CanUIManager exists and holds at least one can.
		if (CanUIManager.ShareInstance != null && CanUIManager.ShareInstance.canList.Count > 0) {
            CloseLeftPopup();
            HideHands();
			_mask.SetActive(true);
			for (int i = 0; i < _container.transform.childCount; i++) {
				Destroy (_container.transform.GetChild (i).gameObject);
			}
			GameObject firstCan = CanUIManager.ShareInstance.canList [0].gameObject;
			GameObject obj = NGUITools.AddChild (_container, firstCan);
			CanCtrl canCtrl = obj.GetComponent<CanCtrl>();
			// The clone is given the first can's data and its delete and use callbacks, so tapping
			// it acts like tapping the real first can.
			canCtrl.stCan = CanUIManager.ShareInstance.canList[0].stCan;
			canCtrl.dyCan = CanUIManager.ShareInstance.canList[0].dyCan;
			canCtrl.dyCanBuff = CanUIManager.ShareInstance.canList[0].dyCanBuff;
			canCtrl.onDeleteCan = CanUIManager.ShareInstance.canList[0].onDeleteCan;
			canCtrl.onUseCan = CanUIManager.ShareInstance.canList[0].onUseCan;
			obj.transform.localPosition = new Vector3 (0, -564, 0f);
			ShowHand(14);
		}
	}
	public void GuideElevenEnd3()
	{
        CloseLeftPopup();
		HideHands();
		_mask.SetActive (false);
		for(int i =0;i<_container.transform.childCount;i++)
		{
			Destroy(_container.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Shows hand 12 for one second and then hides it through HidePKSelf, with the mask down.
	/// </summary>
	public void GuideT()
	{
		MainGameUIManager.ShareInstance.CloseAllPopupPanelsByTutorial ();
		ShowHand (12);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
		_mask.SetActive (false);
		StartCoroutine(HidePKSelf());
	}

	private IEnumerator HidePKSelf()
	{
		yield return new WaitForSeconds (1f);
		HideHands ();
	}

	public void GuideTwelve()
	{
		MainGameUIManager.ShareInstance.CloseAllPopupPanelsByTutorial ();
		CloseLeftPopup ();
		MainGameUIManager.ShareInstance.gameObject.SetActive (true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (true);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
		MainGameUIManager.ShareInstance.ShowEnableTouch(5);
		MainGameTitleManager.ShareInstance.ActiveLeftButton (true);
		ShowHand (10);
		_mask.gameObject.SetActive (true);
		// The skill-tree button is found by its active path and cloned at (-496, 415) under hand
		// 10.
		GameObject go = GameObject.Find ("MainGameTitle/top/SkillTree");
		GameObject temp = NGUITools.AddChild (_container, go);
		temp.transform.localPosition = new Vector3 (-496,415, 0f);
		temp.SetActive (true);
	}

	public void GuideTwelveNext()
	{
		//这里必须跑进来一次
		if (GameManager.MGameData.MPlayerInfo.skillpoint == 0) {
			GameManager.MGameData.MPlayerInfo.skillpoint = GameManager.MGameData.MPlayerInfo.skillpoint + 1;
			MonoSingleton<DBManager>.ShareInstance.MPlayerInfoDB.Update (GameManager.MGameData.MPlayerInfo);
		}
		for(int i =0;i<_container.transform.childCount;i++)
		{
			Destroy(_container.transform.GetChild(i).gameObject);
		}
		_mask.gameObject.SetActive (true);
		ShowHand (11);
		// Needs the skill-tree panel open so that GameObject.Find can reach its upgrade button;
		// the clone goes to (302, -818) under hand 11.
		GameObject go = GameObject.Find ("SkillTreeUI/InfoPanel/skillinfo/upgradebtn");
		GameObject temp = NGUITools.AddChild (_container, go);
		temp.transform.localPosition = new Vector3 (302,-818, 0f);
	}
	/// <summary>
	/// Restores the full UI, lowers the mask and destroys any clones.
	/// </summary>
	public void GuideThri()
	{
		HideHands ();
		MainGameUIManager.ShareInstance.gameObject.SetActive (true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (true);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
		MainGameUIManager.ShareInstance.ShowEnableTouch(5);
		MainGameTitleManager.ShareInstance.ActiveLeftButton (true);
		_mask.SetActive (false);
		for(int i =0;i<_container.transform.childCount;i++)
		{
			Destroy(_container.transform.GetChild(i).gameObject);
		}
	}
	
	public void GuideThriEnd()
	{	
		HideHands ();
		_mask.SetActive (false);
	}

	/// <summary>
	/// Closes all popups, restores the UI, raises the mask and runs WaitFourTeen one second later.
	/// </summary>
	public void GuideFourTeen()
	{
		MainGameUIManager.ShareInstance.CloseAllPopupPanelsByTutorial ();
        CloseLeftPopup();
        HideHands();
        MainGameUIManager.ShareInstance.gameObject.SetActive (true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (true);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
		MainGameUIManager.ShareInstance.ShowEnableTouch(5);
		MainGameTitleManager.ShareInstance.ActiveLeftButton (true);
		_mask.SetActive (true);
		StartCoroutine (WaitFourTeen ());
	}

	public void GuideFiveTeen()
	{
		HideHands ();
		MainGameUIManager.ShareInstance.gameObject.SetActive (true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (true);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
		MainGameUIManager.ShareInstance.ShowEnableTouch(5);
		MainGameTitleManager.ShareInstance.ActiveLeftButton (true);
		_mask.SetActive (false);
		for (int i = 0; i < _container.transform.childCount; i++) {
			Destroy (_container.transform.GetChild (i).gameObject);
		}
		// After cleanup, hands control back to GameLogin3D to continue the boss sequence.
		MonoSingleton<GameLogin3D>.ShareInstance.GoOnBossDestory();
	}

	public void EndGuide()
	{
		HideHands ();
		MainGameUIManager.ShareInstance.gameObject.SetActive (true);
		MainGameUIManager.ShareInstance.ActiveButtomRight (true);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("1");
		MainGameUIManager.ShareInstance.ShowEnableTouch(5);
		MainGameTitleManager.ShareInstance.ActiveLeftButton (true);
		// Same screen setup as step 17 in GuideShowNext, except that mini panel "1" is opened
		// without checking whether it is already showing.
		LeaderUIManager.ShareInstance.ShowLastHand ();
	}

	private IEnumerator WaitFourTeen()
	{
		yield return new WaitForSeconds (1f);
		// Hides the equipment panel's black guide, spawns the weapon prefab at the bag-drop
		// position, drops weapon 1 and parents it under the enemy root.
		MainGameUIManager.ShareInstance._equipmentUIManager._blackGuide.SetActive (false);
		GameObject weaponObj = Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("Farmer/Weapon", Vector3.zero) as GameObject;
		weaponObj.transform.position = new Vector3(-0.002f, -5.686f, 12.92f) + new Vector3(0,-0.2f,0);
		WeaponDropCtrl wdc = weaponObj.GetComponent<WeaponDropCtrl>();
		wdc.DropWeapon (1);
		weaponObj.transform.parent = GameManager.ShareInstance.MEnemyRoot.transform;
		List<DyEquipment> eqs = MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.GetObjectsBywheresql ("st_id=1");
		// An equipment row with st_id 1 is inserted (level 1, count 1, not equipped) only when
		// none exists, so running again adds no duplicate.
		if (eqs == null) {
			DyEquipment dt = new DyEquipment ();
			dt.level = 1;
			dt.count = 1;
			dt.isequiped = false;
			dt.st_id = 1;
			MonoSingleton<DBManager>.ShareInstance.MDyEquipmentDB.Insert (dt);
		}
		_mask.SetActive (true);
		MainGameUIManager.ShareInstance.ShowMiniSubPanel ("4");
		ShowHand (13);
		// The button clone is deferred 0.1 s through LastShowTen on CtripManager's coroutine host.
		MonoSingleton<CtripManager>.ShareInstance.StartCoroutine (LastShowTen ());
	}
	private IEnumerator LastShowTen()
	{
		yield return new WaitForSeconds (0.1f);
		// Shows equipment sub panel "0" and clones the panel's first button at (366, -547).
		GameObject go = MainGameUIManager.ShareInstance._equipmentUIManager.GetBtnOne ();
		MainGameUIManager.ShareInstance._equipmentUIManager.ShowSubPanel ("0");
		GameObject obj = NGUITools.AddChild(_container, go);
		obj.transform.localPosition = new Vector3(366,-547,0f);
	}

	/// <summary>
	/// Activates only the hand named "hand" followed by index and hides all the others; for
	/// example, ShowHand(4) shows "hand4". If no hand has that name, every hand ends up hidden.
	/// </summary>
	public void ShowHand(int index)
	{
		for(int i = 0 ; i < _hands.Count ; i++)
		{
			if(_hands[i].gameObject.name.Equals("hand"+index))
			{
				_hands[i].gameObject.SetActive(true);
			}else{
				_hands[i].gameObject.SetActive(false);
			}
		}
	}
	
	private void HideHands()
	{
		for(int i = 0 ; i < _hands.Count ; i++){
			_hands[i].gameObject.SetActive(false);
		}
	}
	
	void Update()
	{
	}

	public void GoNextShowHero()
	{
		GuManager.ShareInstance.TryHide ();
	}

	/// <summary>
	/// Showing the button also labels it with the farmer name for heroId; an unknown id leaves the
	/// earlier label in place.
	/// </summary>
	public void ActiveJumpBtn(bool flag, int heroId)
	{
		_jumpBtn.gameObject.SetActive (flag);
		if (flag) {
			StFarmer st = MonoSingleton<DBManager>.ShareInstance.MStFarmerDB.GetObjectByID (heroId);
			if(st != null) {
				_jumpBtn.Init (st.name);
			}
		}
	}

	public void CloseIsShow80()
	{
		// Hides the hands only when the "isShow80" pref equals 1.
		int index = PlayerPrefs.GetInt ("isShow80", 0);
		if (index == 1) {
			HideHands ();
		}
	}

	/// <summary>
	/// Closes the achievement, skill-tree and daily-task panels.
	/// </summary>
	public void CloseLeftPopup()
	{
        Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_AchievementUIPanel);
        Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_SkillTreeUIPanel);
        Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_DailyTask);
	}

	public void NewGuide7ForCreateHero()
	{
		MainGameUIManager.ShareInstance.CloseAllPopupPanelsByTutorial ();
		// Step 0 of the sub-guide clones the draw button at (-440, -436), opens mini panel "2",
		// raises the mask and shows hand 17.
		if (_guideCreateHero == 0) {
			GameObject go = HeroUIManager.ShareInstance ["draw"].target.gameObject;
			GameObject temp = NGUITools.AddChild (_container, go);
			temp.transform.localPosition = new Vector3 (-440, -436, 0f);
			MainGameUIManager.ShareInstance.ShowMiniSubPanel ("2");
			_mask.SetActive (true);
			_guideCreateHero ++;
			// An empty stored free-draw time makes the free draw available for the guided tap.
			PlayerPrefs.SetString ("freedrawtime", string.Empty);
			ShowHand (17);
		}
	}
	//免费按钮
	public void NewGuide7ForCreateHero2(DrawHeroCardPopup dcp)
	{
		// Step 1 swaps the draw clone for a clone of the popup's free button at (-310, -322) and
		// shows hand 16.
		if (_guideCreateHero == 1) {
			for(int i =0;i<_container.transform.childCount;i++)
			{
				Destroy(_container.transform.GetChild(i).gameObject);
			}
			HideHands();
			GameObject go = dcp ["free"].target.gameObject;
			GameObject temp = NGUITools.AddChild (_container, go);
			temp.transform.localPosition = new Vector3 (-310,-322, 0f);
			
			ShowHand (16);
			
			_guideCreateHero ++;
		}
	}
	//升级按钮
	public void NewGuide7ForCreateHero3()
	{
		// Step 2 clears the clones and lowers the mask and hands.
		if (_guideCreateHero == 2) {
			for(int i =0;i<_container.transform.childCount;i++)
			{
				Destroy(_container.transform.GetChild(i).gameObject);
			}
			HideHands();
			_mask.SetActive (false);
			_guideCreateHero++;
		}
	}
	//配置按钮
	public void NewGuide7ForCreateHero4()
	{
		// Step 3 clones the config button at (-243, -436) under hand 18 with the mask raised.
		if (_guideCreateHero == 3) {
			ShowHand (18);
			GameObject go = HeroUIManager.ShareInstance ["config"].target.gameObject;
			GameObject temp = NGUITools.AddChild (_container, go);
			temp.transform.localPosition = new Vector3 (-243f, -436f, 0f);
			_mask.SetActive (true);
			_guideCreateHero++;
		}
	}
	//配置里面创建按钮
	public void NewGuide7ForCreateHero5(HeroConfigureUIManager hcu)
	{
		// This step also needs _btnCreate13. If it is null, the counter stays at 4 and a later
		// call can try again.
		if (_guideCreateHero == 4 && hcu._btnCreate13 != null) {
			for(int i =0;i<_container.transform.childCount;i++)
			{
				Destroy(_container.transform.GetChild(i).gameObject);
			}
			_mask.SetActive (false);
			_guideCreateHero ++;
			ShowHand (15);
		}
	}
	public void NewGuide7ForCreateHero6()
	{
		if (_guideCreateHero == 5) {
			HideHands ();
			_guideCreateHero ++;
			// Only this final step saves the counter, as 6, which Awake reads back.
			PlayerPrefs.SetInt("isGuideCreateHero",6);
		}
	}
}

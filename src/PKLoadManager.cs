/*
 * Matchmaking screen shown before a PK. OnStart fills both players' names, combined DPS and rank
 * text. Update then steps through the six matchTexts at random intervals, and afterwards shows the
 * start text and swaps the info, hide and open objects. PKbtnClick lowers GameLogin3D's
 * _isShowPanel, closes all UIs, drops all message listeners and loads the PK scene.
 */
using UnityEngine;

public class PKLoadManager : BaseUI 
{
	private UILabel label;
	private float startTime;
	private float time = 0.3f; //文字变化的时间，这个以秒，每两个时间变化后的文字不一样
	private int textIndex;
	
	private string[] matchTexts = {"正在匹配...3","正在匹配...2","正在匹配...1","已搜索到玩家","正在获取玩家信息","加载中请稍等..."}; 
	private string startText = "开始挑战";

	private BigInteger playerNum1 = null;
	private BigInteger playerNum2 = null;

	protected override void OnStart()
    {
		base.OnStart();

		startTime = Time.time;
		label = this["label"].target.gameObject.GetComponent<UILabel>();
		// Replaces the 0.3 default. Each interval is drawn again, between 0.3 and 1 second.
		time = UnityEngine.Random.Range(0.3f, 1f);

		this["player1Name"].Set(Tags.MHttpPlayer.name);
		this["player2Name"].Set(Tags.MRankOtherPlayer.name);

		BigNumber _bigNumber1 = new BigNumber(Tags.MHttpPlayer.heroDps);
		BigNumber _bigNumber2 = new BigNumber(Tags.MHttpPlayer.leadDps);
		// Displayed power is heroDps plus leadDps, summed as BigNumber.
		this["player1Dps"].Set((_bigNumber1 + _bigNumber2).ToHeString());
		
		BigNumber _bigNumber3 = new BigNumber(Tags.MRankOtherPlayer.heroDps);
		BigNumber _bigNumber5 = new BigNumber(Tags.MRankOtherPlayer.leadDps);
		this["player2Dps"].Set((_bigNumber3 + _bigNumber5).ToHeString());

		// The player's rank text uses Tags.rankLv1, srankLv1 and point1 rather than MHttpPlayer.
		string rankStr = Tags.GetStringByRankLvAndSRankLv(Tags.rankLv1, Tags.srankLv1, Tags.point1);
		this["player1Rank"].Set(rankStr);
		string rankStr2 = Tags.GetStringByRankLvAndSRankLv(Tags.MRankOtherPlayer.rankLv, Tags.MRankOtherPlayer.srankLv, Tags.MRankOtherPlayer.point);
		this["player2Rank"].Set(rankStr2);
	}

	public static GameObject ShowPKloadUIPanel(GameObject parent)
	{
		GameObject _gameObject = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/PKloadUIPanel"));
		PKLoadManager _pkLoadManager = _gameObject.GetComponent<PKLoadManager>();
		_pkLoadManager.gameObject.name = "PKLoad";
		_pkLoadManager.InitUI();
		_pkLoadManager.UIState = UIDefine.UI_State_Enum.E_Ready;
		return _pkLoadManager.gameObject;
	}

	public void InitUI()
    {

	}

	public void PKbtnClick()
    {
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		MonoSingleton<GameLogin3D>.ShareInstance._isShowPanel = false;
		Singleton<UIManager>.ShareInstance.CloseAll();
		Singleton<MessageManager>.ShareInstance.RemoveAllListener();
		Singleton<SceneManager>.ShareInstance.ChangeScene(UIDefine.Scene_Type_Enum.E_PK);
	}
	
	public void Update()
    {
		if (Time.time - startTime >= time)
        {
			time = UnityEngine.Random.Range(0.3f, 1f);
			//随机获取变化时间
			startTime = Time.time;
			// textIndex counts the texts shown. At 6, the length of matchTexts, the start state is
			// set again on every later interval; the six texts take roughly 1.8 to 6 seconds.
			if (textIndex >= 6)
			{
				label.text = startText;
				this["info"].target.gameObject.SetActive(true);
				this["hide"].target.gameObject.SetActive(true);
				this["open"].target.gameObject.SetActive(false);
			}
			else
			{
				label.text = matchTexts[textIndex];
				textIndex++;
			}
		}
	}
}

/*
 * Shows the PK result: both heroes' total attack and names, the win and lose objects, the point
 * change and any promotion or relegation series popup. InitUI reads the before values
 * Tags.rankLv1, srankLv1 and point1, and the after values rankLv2, srankLv2 and point2 with
 * _pkResult. OnUpdate then moves the before values one point every 0.08 seconds toward the after
 * values until they match, redrawing the bar through Show; the Tags values ending in 1 are changed
 * in place. Click returns to the main scene.
 */
using UnityEngine;

public class PKOverTimeManager : BaseUI 
{
	public static GameObject ShowPKOverTimeManager(GameObject parent)
	{
		GameObject _gameObject = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/PKOverTime"));
		PKOverTimeManager _pkOverTimeManager = _gameObject.GetComponent<PKOverTimeManager>();
		_pkOverTimeManager.gameObject.name = "PKOverTime";
		_pkOverTimeManager.UIState = UIDefine.UI_State_Enum.E_Ready;
		_pkOverTimeManager.InitUI();
		return _pkOverTimeManager.gameObject;
	}

	public void InitUI()
	{
		_spriteWhite = this["whiteSprite"].target.gameObject.GetComponent<UISprite>();

		BigNumber _bigNumber1 = new BigNumber(PkManager.ShareInstance._hero1._allAttack.ToString());
		BigNumber _bigNumber2 = new BigNumber(PkManager.ShareInstance._hero2._allAttack.ToString());

		this["hero1Label"].Set(_bigNumber1.ToHeString());
		this["hero2Label"].Set(_bigNumber2.ToHeString());

		this["hero1Name"].Set(Tags.MHttpPlayer.name);
		this["hero2Name"].Set(Tags.MRankOtherPlayer.name);

		if (Tags.isWin){
			MonoSingleton<MusicProxyManager>.ShareInstance.PlayPkWin();
			this["win"].target.gameObject.SetActive(true);
			this["lose"].target.gameObject.SetActive(false);
			this["win1"].target.gameObject.SetActive(false);
			this["lose1"].target.gameObject.SetActive(true);
		}
		else{
			MonoSingleton<MusicProxyManager>.ShareInstance.PlayPkLose();
			this["win"].target.gameObject.SetActive(false);
			this["lose"].target.gameObject.SetActive(true);
			this["win1"].target.gameObject.SetActive(true);
			this["lose1"].target.gameObject.SetActive(false);
		}
		string[] pkReward = Tags._pkId.Split(',');  //1,3,20
		// The point change is shown only for a three-part _pkId, taken from its last part.
		if (pkReward.Length == 3)
        {
			this["subScore"].Set(pkReward[2] + "胜点");
		}
		// The series' wins and losses after this match, from the result; MRankPlayer holds them from before it.
		int upRank = int.Parse(Tags._pkResult["upRank"].ToString());
		int downRank = int.Parse(Tags._pkResult["downRank"].ToString());
		// Crossing from below 95 to 95 or more opens the promotion popup, and dropping from above
		// 0 to 0 or less opens the relegation popup. Two series wins or two losses pick the
		// success or fail variant, otherwise the in-progress one, e.g. point1 90, point2 96,
		// upRank 0, downRank 0 gives E_Match.
		if (Tags.point1 < 95 && Tags.point2 >= 95)
        {
			// 晋级赛
			if (upRank >= 2)
            {
                PKPopupAllManager.Create(PKPopup_Type_Enum.E_Success);
            }
            else if (downRank >= 2)
            {
                PKPopupAllManager.Create(PKPopup_Type_Enum.E_Fail);
            }
            else
            {
                PKPopupAllManager.Create(PKPopup_Type_Enum.E_Match);
            }
        }
        else if (Tags.point1 > 0 && Tags.point2 <= 0)
        {
			// 保级赛
			if (upRank >= 2)
            {
                PKPopupAllManager.Create(PKPopup_Type_Enum.E_Success1);
			}
            else if (downRank >= 2)
			{
                PKPopupAllManager.Create(PKPopup_Type_Enum.E_Fail1);
            }
            else
			{
                PKPopupAllManager.Create(PKPopup_Type_Enum.E_Match1);
			}
		}

        bool isUp = false;
        // As the lobby shows it: the first five matches are placement, with no series.
        bool placed = Tags.MRankPlayer.win + Tags.MRankPlayer.lose > 5;
        // The series record replaces the rank labels only when the before point sits at a
        // boundary: 0 for relegation, or 95 and up for promotion.
        if (placed && Tags.point1 == 0)
        {
            isUp = true;
            this["rankStr"].Set("保级赛(胜/负):" + upRank + "/" + downRank);
        }
        else if (placed && Tags.point1 >= 95)
        {
            isUp = true;
            this["rankStr"].Set("晋级赛(胜/负):" + upRank + "/" + downRank);
        }
        if (isUp)
        {
            this["rankStr"].target.gameObject.SetActive(true);
            this["rankLabel1"].target.gameObject.SetActive(false);
            this["rankLabel2"].target.gameObject.SetActive(false);
        }
        else
        {
            this["rankStr"].target.gameObject.SetActive(false);
            this["rankLabel1"].target.gameObject.SetActive(true);
            this["rankLabel2"].target.gameObject.SetActive(true);
        }
    }

    private UISprite _spriteWhite;
    private float _temp;
    protected override void OnUpdate(float at)
    {
        base.OnUpdate(at);
        this._temp += at;
        if (this._temp > 0.08f)
        {
            this._temp = 0f;
            if (Tags.rankLv1 == Tags.rankLv2 && Tags.srankLv1 == Tags.srankLv2 && Tags.point1 == Tags.point2)
            {
                this.Show(Tags.rankLv1, Tags.srankLv1, Tags.point1);
            }
            else if (Tags.isWin)
            {
                // A win counts up. Past 100 the point wraps to 0 and the sub-rank rises; past
                // sub-rank 3 it wraps to 1 and the rank rises, capped at 5.
                Tags.point1++;
                if (Tags.point1 > 100)
                {
                    Tags.point1 = 0;
                    Tags.srankLv1++;
                    if (Tags.srankLv1 > 3)
                    {
                        Tags.srankLv1 = 1;
                        Tags.rankLv1++;
                        if (Tags.rankLv1 > 5)
                        {
                            Tags.rankLv1 = 5;
                        }
                    }
                }

                this.Show(Tags.rankLv1, Tags.srankLv1, Tags.point1);
                int compare = this.CompareRank();

                // Stepping past the target snaps the before values onto it, so the animation still
                // ends when the steps cannot land on it exactly.
                if (compare == 1)
                {
                    Tags.rankLv1 = Tags.rankLv2;
                    Tags.srankLv1 = Tags.srankLv2;
                    Tags.point1 = Tags.point2;
                }
            }
            else
            {
                // A loss counts down. Below 0 the point becomes 95 and the sub-rank drops; below
                // sub-rank 1 it stays at 1 and the rank drops, but not below 1.
                Tags.point1--;
                if (Tags.point1 < 0)
                {
                    Tags.point1 = 95;
                    Tags.srankLv1--;
                    if (Tags.srankLv1 < 1)
                    {
                        Tags.srankLv1 = 1;
                        Tags.rankLv1--;
                        if (Tags.rankLv1 < 1)
                        {
                            Tags.rankLv1 = 1;
                        }
                    }
                }

                this.Show(Tags.rankLv1, Tags.srankLv1, Tags.point1);
                int compare = this.CompareRank();

                // Falling below the target snaps onto it. For example, from point 0 toward a
                // target of 97 one sub-rank lower, the wrap gives 95, which is below 97, so point1
                // becomes 97.
                if (compare == -1)
                {

                    Tags.rankLv1 = Tags.rankLv2;
                    Tags.srankLv1 = Tags.srankLv2;
                    Tags.point1 = Tags.point2;
                }
            }
        }
    }

    /// <summary>
    /// Orders the before values against the after values by rank, then sub-rank, then point,
    /// returning 1 if higher, -1 if lower and 0 if equal.
    /// </summary>
    private int CompareRank()
    {
        if (Tags.rankLv1 > Tags.rankLv2) return 1;
        if (Tags.rankLv1 < Tags.rankLv2) return -1;
        
        if (Tags.srankLv1 > Tags.srankLv2) return 1;
        if (Tags.srankLv1 < Tags.srankLv2) return -1;

        if (Tags.point1 > Tags.point2) return 1;
        if (Tags.point1 < Tags.point2) return -1;
        return 0;
    }

	private void Show(int rankLv, int srankLv, int point)
	{
		// The bar maps 0 to 95 points over 620 units from x -170, e.g. point 57 gives 0.6 and x
		// 202. The rank labels update only while visible, that is, outside a series.
		float _value = point / 95f;
		this["scoreValue"].Set(_value);
		string _str = Tags.GetStringByRankLvAndSRankLv2(rankLv, srankLv);
		if (this["rankLabel1"].target.gameObject.activeSelf)
		{
			this["rankLabel1"].Set(_str);
			this["rankLabel2"].Set("胜点" + point);
		}
		float _space = 620f;
		float _tempSpace = _space * _value;
		this._spriteWhite.transform.localPosition = new Vector3(-170f + _tempSpace, 2f, 0f);
	}
	
	// 按钮返回大厅
	public void Click()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
		Singleton<SceneManager>.ShareInstance.ChangeScene(UIDefine.Scene_Type_Enum.E_Main);
	}
}

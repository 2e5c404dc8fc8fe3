/*
 * Fills the PK reward popup from Tags._rewards and marks the player's own tier. Each reward's
 * displayRef and description are split into seven comma-separated fields (counts and ids), turned
 * into one text line, and written to the label chosen by valueName. A rankXing marker is then
 * placed on the player's row: a top-three userId picks label1 to label3, otherwise rankLv picks
 * label8 down to label4. Close plays the click sound, re-enables the PK panel's camera flag if
 * that panel is open, and releases the popup.
 */
using UnityEngine;

public class PKGiftPopup : BaseUI 
{
	public static GameObject ShowPKGiftPopup(GameObject parent)
	{
		GameObject gameObject = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/PKGiftPopup"));
		gameObject.name = "PKGiftPopup";

		PKGiftPopup _script = gameObject.GetComponent<PKGiftPopup>();
        _script.InitUI();
        _script.UIState = UIDefine.UI_State_Enum.E_Ready;
		return gameObject;
	}

	public void InitUI()
    {
		// Both strings need at least seven integer fields, otherwise the indexing or int.Parse
		// throws.
		for(int i = 0; i < Tags._rewards.Count; i++)
        {
			HttpReward rw = Tags._rewards[i];
			string[] str1 = rw.displayRef.Split(',');
			int s1 = int.Parse(str1[0]); //gold
			int s2 = int.Parse(str1[1]); //exp
			int s3 = int.Parse(str1[2]); //card
			int s4 = int.Parse(str1[3]); //equipment
			int s5 = int.Parse(str1[4]); //superCard
			int s6 = int.Parse(str1[5]); //farmer
			int s7 = int.Parse(str1[6]); //freeCard
			string[] str2 = rw.description.Split(',');
			int id1 = int.Parse(str2[0]); //card
			int id2 = int.Parse(str2[1]); //exp
			int id3 = int.Parse(str2[2]); //card_id
			int id4 = int.Parse(str2[3]); //equipment_id
			int id5 = int.Parse(str2[4]); //super_id
			int id6 = int.Parse(str2[5]); //farmer_id
			int id7 = int.Parse(str2[6]); //freecard
			string rs = string.Empty;
			// Each nonzero count adds one part in this order, e.g. gold 100 and skill points 3
			// give "100金币 3技能点". Material, equipment and farmer names come from the static tables
			// by id3, id4 and id6.
			if (s1 > 0) rs += s1 + "金币 ";

            if (s2 > 0) rs += s2 + "钻石 ";

            if (s3 > 0)
            {
                StMaterial _stMaterial = MonoSingleton<DBManager>.ShareInstance.MStMaterialDB.GetObjectByID(id3);
                rs += s3 + _stMaterial.name + " ";
            }

            if (s5 > 0) rs += s5 + "神器点 ";
            
            if (s4 > 0)
            {
                StEquipment _stEquipment = MonoSingleton<DBManager>.ShareInstance.MStEquipmentDB.GetObjectByID(id4);
                rs += _stEquipment.name + s4 + "个 ";
            }
			
            if (s6 > 0)
            {
                StFarmer _stFarmer = MonoSingleton<DBManager>.ShareInstance.MStFarmerDB.GetObjectByID(id6);
                rs += _stFarmer.name + s6 + "个 ";
            }

			if (s7 > 0) rs += s7 + "技能点";
			
			// 更新UI
			if (rw.valueName.Equals("10"))
            {
				this["label8"].Set(rs);
			}
            else if (rw.valueName.Equals("20"))
            {
                this["label7"].Set(rs);
            }
            else if (rw.valueName.Equals("30"))
            {
                this["label6"].Set(rs);
            }
            else if (rw.valueName.Equals("40"))
            {
                this["label5"].Set(rs);
            }
            else if (rw.valueName.Equals("50"))
            {
                this["label4"].Set(rs);
            }
            else if (rw.valueName.Equals("1"))
            {
                this["label1"].Set(rs);
            }
            else if (rw.valueName.Equals("2"))
            {
                this["label2"].Set(rs);
            }
            else if (rw.valueName.Equals("3"))
            {
                this["label3"].Set(rs);
            }
        }
		// 显示我所处的晶位
		int rankLv = Tags.MHttpPlayer.rankLv;
		GameObject parent = null;
		// Top-three places are checked first, so a listed player gets that row even if rankLv also
		// matches. rankLv 1 maps to label8, the same row as tier code "10".
		if (Tags._rankTops[0].userId == Tags.MHttpPlayer.userId)
        {
			parent = this["label1"].target.transform.parent.gameObject;
		}
        else if (Tags._rankTops[1].userId == Tags.MHttpPlayer.userId)
        {
            parent = this["label2"].target.transform.parent.gameObject;
        }
        else if (Tags._rankTops[2].userId == Tags.MHttpPlayer.userId)
        {
            parent = this["label3"].target.transform.parent.gameObject;
        }
        else if (rankLv == 1)
        {
            parent = this["label8"].target.transform.parent.gameObject;
        }
        else if (rankLv == 2)
        {
            parent = this["label7"].target.transform.parent.gameObject;
        }
        else if (rankLv == 3)
        {
            parent = this["label6"].target.transform.parent.gameObject;
        }
        else if (rankLv == 4)
        {
            parent = this["label5"].target.transform.parent.gameObject;
        }
        else if (rankLv == 5)
        {
            parent = this["label4"].target.transform.parent.gameObject;
        }
        GameObject go = Singleton<ResourceManager>.ShareInstance.LoadSyncInstantiate("UI/MainGame/rankXing", Vector3.zero) as GameObject;
		// The marker goes under the label's parent row at a fixed local offset. localScale is
		// reset after reparenting because assigning transform.parent keeps the world scale.
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(-398.4f, 17.7f, 0f);
		go.transform.localScale = Vector3.one;
	}

	public void Close()
	{
		MonoSingleton<MusicProxyManager>.ShareInstance.PlayBtnClick();
        PKUIPanelManager _pkUIPanelManager = Singleton<UIManager>.ShareInstance.GetGameObjectByUIType<PKUIPanelManager>(UIDefine.UI_Type_Enum.E_PKUIPanel);
        if (_pkUIPanelManager != null)
        {
            _pkUIPanelManager.ShowCameraFlag(true);
        }
		Release();
	}


}

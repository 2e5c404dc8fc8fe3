/*
 * One selectable avatar cell. Its numeric id maps to a sprite name, and selecting the cell reports
 * that name through the callback. SelectHeadPopup.curHead holds the selected cell, so selecting
 * one cell first unselects the previous one.
 */
using UnityEngine;

public class SelectHeadCtrl : BaseUI
{
    public int id;
    private string spriteName = string.Empty;
    private System.Action<string> onUpdateHead;

    public static GameObject ShowSelectHeadCtrl(GameObject parent,int _id, System.Action<string> _onUpdateHead)
    {
        GameObject _self = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/SelectHeadCtrl"));
        SelectHeadCtrl _script = _self.GetComponent<SelectHeadCtrl>();
        _script.gameObject.name = "Head";
        _script.id = _id;
        _script.onUpdateHead = _onUpdateHead;
        _script.InitUI();
        return _script.gameObject;
    }

    private void InitUI() 
    {
        // Each id range maps to a sprite family, with a local index starting at 1. For example, id
        // 20 gives artifact_6 and id 140 gives skill_1_4. Ids outside 1 to 186 leave spriteName
        // empty.
        if (id >= 1 && id <= 14)
        {
            spriteName = "achievement_" + id;
        }
        else if (id >= 15 && id <= 74)
        {
            spriteName = "artifact_" + (id - 14);
        }
        else if (id >= 75 && id <= 99)
        {
            spriteName = "equipment_" + (id-74);
        }
        else if (id >= 100 && id <= 129)
        {
            spriteName = "skilltree_" + (id-99);
        }
        else if (id >= 130 && id <= 136)
        {
            spriteName = "skill_0_" + (id-129);
        }
        else if (id >= 137 && id <= 141)
        {
            spriteName = "skill_1_" + (id - 136);
        }
        else if (id >= 142 && id <= 146)
        {
            spriteName = "skill_2_" + (id - 141);
        }
        else if (id >= 147 && id <= 151)
        {
            spriteName = "skill_3_" + (id - 146);
        }
        else if (id >= 152 && id <= 156)
        {
            spriteName = "skill_4_" + (id - 151);
        }
        else if (id >= 157 && id <= 161)
        {
            spriteName = "skill_5_" + (id - 156);
        }
        else if (id >= 162 && id <= 166)
        {
            spriteName = "skill_6_" + (id - 161);
        }
        else if (id >= 167 && id <= 171)
        {
            spriteName = "skill_7_" + (id - 166);
        }
        else if (id >= 172 && id <= 176)
        {
            spriteName = "skill_8_" + (id - 171);
        }
        else if (id >= 177 && id <= 181)
        {
            spriteName = "skill_9_" + (id - 176);
        }
        else if (id >= 182 && id <= 186)
        {
            spriteName = "skill_10_" + (id - 181);
        }
        this["head"].Set(spriteName);
        // The cell is preselected when it matches LeaderInfo.tempHead. Only when tempHead is empty
        // is it compared with the player's saved head. Preselecting also fires onUpdateHead while
        // the cell is being created.
        if ((!string.IsNullOrEmpty(LeaderInfo.tempHead) && LeaderInfo.tempHead.Equals(spriteName)) ||
            (string.IsNullOrEmpty(LeaderInfo.tempHead) && GameManager.MGameData.MPlayerInfo.head.Equals(spriteName)))
        {
            SelectHead();
        }
    }

    public void SelectHead()
    {
        if (SelectHeadPopup.curHead != null)
        {
            SelectHeadPopup.curHead.UnSelect();
        }
        // The callback is invoked without a null check, so every caller must supply one.
        onUpdateHead(spriteName);
        this["select"].target.gameObject.SetActive(true);
        // Stored only after the previous selection's mark has been hidden.
        SelectHeadPopup.curHead = this.GetComponent<SelectHeadCtrl>();
    }

    public void UnSelect()
    {
        this["select"].target.gameObject.SetActive(false);
    }
}

/*
 * Shows a popup that lets the player consume one can and apply its buff. ShowCanUsePopup creates
 * the prefab under the UI root, stores the can and two callbacks, runs InitUI and adds the popup
 * to MainGameUIManager.popupPanels; OnRelease removes it from that list and clears the panel flag.
 * InitUI compares the offered can with the stored buff of the same type to decide whether the
 * button applies the can or only closes the popup. Use saves the buff record, notifies GameInput,
 * lowers the owned count, then calls onDeleteCan and onUseCan before releasing.
 */
using System;
using Beebyte.Obfuscator;
using UnityEngine;

[Skip]
public class CanUsePopup : BaseUI
{
    /// <summary>
    /// Can definition being offered; ShowCanUsePopup assigns it before InitUI reads it.
    /// </summary>
    private StCan stCan;
    /// <summary>
    /// Stored buff of the same type as stCan, looked up in InitUI; when it is null, Use inserts a
    /// new record instead of updating this one.
    /// </summary>
    private DyCanBuff dyCanBuff;
    /// <summary>
    /// Called with the can's st_id when the last owned unit is used up, before its record is
    /// deleted.
    /// </summary>
    private Action<int> onDeleteCan;
    private Action onUseCan;

    public static GameObject ShowCanUsePopup(StCan _stCan, DyCanBuff _dyCanBuff, Action<int> _onDeleteCan, Action _onUseCan)
    {
        var obj = NGUITools.AddChild(GameManager.ShareInstance.MUIRoot, Resources.Load<GameObject>("UI/MainGame/CanUsePopup"));
        var script = obj.GetComponent<CanUsePopup>();
        script.name = "CanUsePopup";
        script.stCan = _stCan;
        script.onDeleteCan = _onDeleteCan;
        script.onUseCan = _onUseCan;
        // InitUI must run after the fields above are assigned, because it reads stCan.
        script.InitUI();
        // Added here and removed again in OnRelease.
        MainGameUIManager.popupPanels.Add(obj);
        return script.gameObject;
    }

    private void InitUI()
    {
        // Stays true while the popup is open; OnRelease sets it back to false.
        GameLogin3D.ShareInstance._isShowPanel = true;

        this["can1name"].Set(stCan.name);
        this["can1icon"].Set("canned" + stCan.id);

        var desc = string.Empty;
        // The buff type comes from the can id by integer division: id 10 gives (10 - 2) / 4 = 2,
        // and ids 10 through 13 all map to type 2.
        dyCanBuff = DBManager.ShareInstance.MDyCanBuffDB.GetDyCanBuffByType((stCan.id - 2) / 4);
        if (dyCanBuff != null)
        {
            var stCanBuff = DBManager.ShareInstance.MStCanDB.GetObjectByID(dyCanBuff.st_id);
            // A higher st_id than the stored buff's is applied: both cans are shown and the button
            // calls Use. An equal or lower id takes the else branch, which shows the stored buff
            // and a button that only closes.
            if (stCan.id > dyCanBuff.st_id)
            {
                this["can2"].target.gameObject.SetActive(true);
                this["can2name"].Set(stCanBuff.name);
                this["can2icon"].Set("canned" + stCanBuff.id);
                this["replace"].target.gameObject.SetActive(true);
                this["btnlabel"].Set("获得能量");
                this["btn"].target.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(() =>
                {
                    Use();
                }));
                this["btnbg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg1));
                this["btnbg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg3));
                // When the skill-tree record with st id 21 exists, the shown duration is twice
                // lefttime. An hour or more shows whole hours, otherwise whole minutes: lefttime
                // 2700 doubles to 5400 seconds and shows as 1 hour, because integer division drops
                // the leftover 30 minutes.
                if (DBManager.ShareInstance.MDySkillTreeDB.GetDySkillTreeByStID(21) != null)
                {
                    desc = stCan.desc + "\n" + (stCan.lefttime * 2 >= 60 * 60 ? stCan.lefttime * 2 / (60 * 60) + "小时" : stCan.lefttime * 2 / 60 + "分钟");
                }
                else
                {
                    desc = stCan.desc + "\n" + (stCan.lefttime >= 60 * 60 ? stCan.lefttime / (60 * 60) + "小时" : stCan.lefttime / 60 + "分钟");
                }
            }
            else
            {
                this["btnlabel"].Set("确定");
                this["btn"].target.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(() =>
                {
                    Release();
                }));
                // The first slot is overwritten so it shows the stored buff's can instead of the
                // offered one.
                this["can1name"].Set(stCanBuff.name);
                this["can1icon"].Set("canned" + stCanBuff.id);
                this["btnbg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg1));
                this["btnbg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Blue, ButtonBgColor.BgPos.bg3));

                if (DBManager.ShareInstance.MDySkillTreeDB.GetDySkillTreeByStID(21) != null)
                {
                    desc = "无法覆盖更强力的罐头Buff!\n" + stCanBuff.desc + "\n" + (stCanBuff.lefttime * 2 >= 60 * 60 ? stCanBuff.lefttime * 2 / (60 * 60) + "小时" : stCanBuff.lefttime * 2 / 60 + "分钟");
                }
                else
                {
                    desc = "无法覆盖更强力的罐头Buff!\n" + stCanBuff.desc + "\n" + (stCanBuff.lefttime >= 60 * 60 ? stCanBuff.lefttime / (60 * 60) + "小时" : stCanBuff.lefttime / 60 + "分钟");
                }
            }
        }
        else
        {
            this["btnlabel"].Set("获得能量");
            this["btn"].target.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(() =>
            {
                Use();
            }));
            this["btnbg1"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg1));
            this["btnbg2"].Set(ButtonBgColor.GetColor(ButtonBgColor.ColorType.Orange, ButtonBgColor.BgPos.bg3));
            if (DBManager.ShareInstance.MDySkillTreeDB.GetDySkillTreeByStID(21) != null)
            {
                desc = stCan.desc + "\n" + (stCan.lefttime * 2 >= 60 * 60 ? stCan.lefttime * 2 / (60 * 60) + "小时" : stCan.lefttime * 2 / 60 + "分钟");
            }
            else
            {
                desc = stCan.desc + "\n" + (stCan.lefttime >= 60 * 60 ? stCan.lefttime / (60 * 60) + "小时" : stCan.lefttime / 60 + "分钟");
            }
        }

        // The grid is repositioned after can2 may have been activated, so the layout matches the
        // number of visible entries.
        this["cangrid"].target.GetComponent<UIGrid>().Reposition();
        this["desc"].Set(desc);
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        GameLogin3D.ShareInstance._isShowPanel = false;
        // Removes the entry that ShowCanUsePopup added.
        MainGameUIManager.popupPanels.Remove(gameObject);
    }

    public void Use()
    {
        // At guide step 11 with the eat-can state at 2, using the can moves that state to 3, both
        // in memory and in PlayerPrefs.
        if (GuideManager.ShareInstance.GuideIndex == 11 && GuideManager.ShareInstance._guideEatCanon == 2)
        {
            PlayerPrefs.SetInt("guideEatCanon", 3);
            GuideManager.ShareInstance._guideEatCanon = 3;
        }
        MusicProxyManager.ShareInstance.PlayBtnClick();
        // If no buff of this type is stored, a new record is inserted; otherwise the existing
        // record is overwritten with the new can id and time.
        if (dyCanBuff == null)
        {
            dyCanBuff = new DyCanBuff();
            dyCanBuff.st_id = stCan.id;
            dyCanBuff.type = (stCan.id - 2) / 4;
            // The use time is stored as local time, formatted as a string in the current culture.
            dyCanBuff.usetime = DateTime.Now.ToString();
            DBManager.ShareInstance.MDyCanBuffDB.Insert(dyCanBuff);
        }
        else
        {
            dyCanBuff.st_id = stCan.id;
            dyCanBuff.type = (stCan.id - 2) / 4;
            dyCanBuff.usetime = DateTime.Now.ToString();
            DBManager.ShareInstance.MDyCanBuffDB.Update(dyCanBuff);
        }
        // Each buff type sends its matching update kind to GameInput; types 6 and 7 share one, and
        // any other type falls back to the click-attack update.
        if (dyCanBuff.type == 0)
        {
            GameInput.ShareInstance.UpdateSimple(UpdateInput_Type_Enum.E_ClickAttack);
        }
        else if (dyCanBuff.type == 1)
        {
            GameInput.ShareInstance.UpdateSimple(UpdateInput_Type_Enum.E_HeroAttack);
        }
        else if (dyCanBuff.type == 2)
        {
            GameInput.ShareInstance.UpdateSimple(UpdateInput_Type_Enum.E_PickupCoin);
        }
        else if (dyCanBuff.type == 3)
        {
            GameInput.ShareInstance.UpdateSimple(UpdateInput_Type_Enum.E_SubZombieHp);
        }
        else if (dyCanBuff.type == 4)
        {
            GameInput.ShareInstance.UpdateSimple(UpdateInput_Type_Enum.E_Critical);
        }
        else if (dyCanBuff.type == 5)
        {
            GameInput.ShareInstance.UpdateSimple(UpdateInput_Type_Enum.E_SkillLifeTime);
        }
        else if (dyCanBuff.type == 6 || dyCanBuff.type == 7)
        {
            GameInput.ShareInstance.UpdateSimple(UpdateInput_Type_Enum.E_10Lv);
        }
        else
        {
            GameInput.ShareInstance.UpdateSimple(UpdateInput_Type_Enum.E_ClickAttack);
        }
        // Uses up one owned unit. At zero, the callback runs first and then the record is deleted;
        // otherwise the lowered count is saved.
        var stDyCan = DBManager.ShareInstance.MDyCanDB.GetDyCanByStID(stCan.id);
        stDyCan.num--;
        if (stDyCan.num == 0)
        {
            onDeleteCan(stDyCan.st_id);
            DBManager.ShareInstance.MDyCanDB.DeleteByID(stDyCan.id);
        }
        else
        {
            DBManager.ShareInstance.MDyCanDB.Update(stDyCan);
        }
        // onUseCan runs before Release, so it sees the updated records while the popup is still
        // registered.
        onUseCan();
        Release();
        // Adds 1 to the progress of achievement 11 after the popup has been released.
        AchievementUIManager.UpdateAchievementState(11, new BigInteger(1));
    }

    public void ClickClose()
    {
        // While the guide is at step 11 with eat-can state 2, this close is ignored and nothing
        // happens.
        if (GuideManager.ShareInstance.GuideIndex == 11 && GuideManager.ShareInstance._guideEatCanon == 2)
        {
            return;
        }
        MusicProxyManager.ShareInstance.PlayBtnClick();
        Release();
    }
}

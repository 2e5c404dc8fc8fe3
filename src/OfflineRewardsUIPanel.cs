/*
 * Offline reward panel managed by UIManager: OnAwake caches the "labelgold" label, LoadData shows
 * its first argument after the text "coinspace", and ClickClose starts GuideManager's guide before
 * closing the panel.
 */
using UnityEngine;
using MiniJSON;

// 离线奖励界面
public class OfflineRewardsUIPanel : BaseUI
{
    private UILabel _labelGold;

    protected override void OnAwake()
    {
        base.OnAwake();
        this._labelGold = this["labelgold"].target.gameObject.GetComponent<UILabel>();
    }

    protected override void OnRelease()
    {
        base.OnRelease();
    }

    protected override void LoadData(params object[] objs)
    {
        base.LoadData(objs);
        this._labelGold.text = "coinspace" + objs[0].ToString();
    }

    public void ClickClose()
    {
        GuideManager.ShareInstance.RealGuideStart();
        Singleton<UIManager>.ShareInstance.CloseUI(UIDefine.UI_Type_Enum.E_OfflinePanel);
    }
}

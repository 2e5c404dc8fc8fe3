using UnityEngine;
/// <summary>
/// 动作控制器
/// </summary>
public class ActionCtrl : MonoBehaviour 
{
    //点击英雄对象
    private BaseHeroCtrl _hero;
    /// <summary>
    /// 获取点击值
    /// </summary>
    /// <value>The M hero.</value>
    public BaseHeroCtrl MHero
    {
        get
        {
            if (_hero == null)
            {
                // This object must be a direct child of the object holding BaseHeroCtrl. If that
                // component is missing, the forwarding calls throw.
                _hero = transform.parent.gameObject.GetComponent<BaseHeroCtrl>();
            }
            return _hero;
        }
    }

    /// <summary>
    /// 攻击回调
    /// </summary>
    public void AttackCallback()
    {
        MHero.AttackCallback();
    }
    /// <summary>
    /// 攻击动画完成回调
    /// </summary>
    public void AttackCallbackOver()
    {
        MHero.AttackCallbackOver();
    }
}

using UnityEngine;
using AnimationOrTween;

#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// 选项卡类型。
/// OnClick			-- 当该物体被点击时，EventReceiver会强制向物体发送OnClick消息。
/// OnHover			-- 当鼠标在该物体上面时，EventReceiver会强制向物体发送OnHover消息。
/// OnPress			-- 当鼠标激活这个拥有Collider的物体时(鼠标按下/手机触屏)，EventReceiver会强制向物体发送OnPress消息。
/// OnPressTrue  	-- 当鼠标按下时，EventReceiver会强制向物体发送OnPress(true)消息。
/// OnPressFalse 	-- 当鼠标松开后，EventReceiver会强制向物体发送OnPress(false)消息。
/// OnHoverTrue  	-- 当鼠标悬停在物体上面时，EventReceiver会强制向物体发送OnHover(true)消息。
/// OnHoverFalse 	-- 当鼠标离开物体后，EventReceiver会强制向物体发送OnHover(false)消息。
/// OnSelect     	-- 当物体被选中/失去选中时，EventReceiver会强制向物体发送OnSelect消息。
/// OnSelectTrue 	-- 当鼠标成为物体的当前选中项时，EventReceiver会强制向物体发送OnSelect(true)消息。
/// OnSelectFalse	-- 当鼠标从物体上面离开时，EventReceiver会强制向物体发送OnSelect(false)消息。
/// OnActivate   	-- 当物体被“选中并激活”/物体失去了选中状态，EventReceiver会强制向物体发送OnActivate消息。
/// </summary>
namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse
	}

    /// <summary>
    /// 播放方向：正向、逆向、两者切换
    /// </summary>
    public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	/// <summary>
	/// 禁用条件：播放完毕正向后禁用、播放完毕逆向后禁用、不自动禁用
	/// </summary>
    public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	/// <summary>
	/// 激活条件：激活后啥也不做、激活后马上播放、忽略禁用状态
	/// </summary>
    public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}

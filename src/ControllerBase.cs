/*
 * Tracks a sprite character's current action and facing, and turns them into animation frame
 * names, mirroring and draw order. UpdateState sorts the angle from this object to target into
 * eight 45° sectors. GetAngleByDir turns the stored facing back into a vector. UpdateSprite builds
 * the animation prefix from the action and facing, and UpdateDepth sets the draw depth from the y
 * position. Subclasses override the empty virtual hooks and decide when to call these helpers.
 */
using UnityEngine;
using System;

//控制器基类
public class ControllerBase : MonoBehaviour
{
    //目标
    protected GameObject target;
    // 精灵数据
    public SpriteData spriteData;
    //当前动作
    public Action_Type  current_Action = Action_Type.Action_Type_None;
    //当前方向
    public Direction current_Direction = Direction.Direction_None;

    [Serializable]
    public class SpriteData
    {
        /// <summary>
        /// 精灵游戏对象
        /// </summary>
        public GameObject child;
        /// <summary>
        /// 精灵
        /// </summary>
        public UISprite sprite;
        /// <summary>
        /// 精贴图
        /// </summary>
        public UISpriteAnimation spriteAnimation;
        /// <summary>
        /// 游戏对象高度
        /// </summary>
        public float spriteHeight;
    }
    //动作
    public enum Action_Type
    {
        /// <summary>
        /// The negative values are waiting forms of Idle, Move and Skill; UpdateSprite writes the
        /// raw number into the frame name, so Action_Type_WaitToMove gives a "_-2_" segment.
        /// </summary>
        Action_Type_None    = 0,
        Action_Type_Idle    = 1,
        Action_Type_WaitToIdle = -1,
        Action_Type_Move = 2,
        Action_Type_WaitToMove = -2,
        Action_Type_Skill = 3,
        Action_Type_WaitToSkill = -3,
        Action_Type_Skill2 = 4,
        Action_Type_Hurt = 5
    };
    //方向
    public enum Direction
    {
        /// <summary>
        /// Values 6 to 8 are the left-hand facings; UpdateSprite subtracts 4 so they reuse the
        /// frames of facings 2 to 4, shown mirrored.
        /// </summary>
        Direction_None                  = 0,
        Direction_Down                  = 1,
        Direction_BottomRight           = 2,
        Direction_Right                 = 3,
        Direction_TopRight              = 4,
        Direction_Up                    = 5,
        Direction_BottomLeft            = 6,
        Direction_Left                  = 7,
        Direction_TopLeft               = 8
    }
    public  Action_Type Current_Action
    {
        get { return current_Action; }
        set { current_Action = value; }
    }
    public Direction Current_Direction
    {
        get { return current_Direction; }
        set { current_Direction = value; }
    }
    /// <summary>
    /// 更新状态，当前方向
    /// </summary>
	protected void UpdateState()
	{
		// Only the first element of the result is used as the angle. 0° means Down, 90° Right,
		// 180° Up and 270° Left; for example, 100° falls in (67.5, 112.5] and gives Right. An
		// angle outside 0 to 360 matches no branch and leaves the current facing unchanged.
		float angle = Tools.CalcBetweenTwoObjects(gameObject, target)[0];

        if((angle >= 0 && angle <= 22.5f) || (angle >= 337.5f && angle <= 360))
        {
            current_Direction = Direction.Direction_Down;
        }
        else if(angle > 22.5f && angle <= 67.5f)
        {
            current_Direction = Direction.Direction_BottomRight;
        }
        else if(angle > 67.5f && angle <= 112.5f)
        {
            current_Direction = Direction.Direction_Right;
        }
        else if(angle > 112.5f && angle <= 157.5f)
        {
            current_Direction = Direction.Direction_TopRight;
        }
        else if(angle > 157.5f && angle <= 202.5f)
        {
            current_Direction = Direction.Direction_Up;
        }
        else if(angle > 202.5f && angle <= 247.5f)
        {
            current_Direction = Direction.Direction_TopLeft;
        }
        else if(angle > 247.5f && angle <= 292.5f)
        {
            current_Direction = Direction.Direction_Left;
        }
        else if(angle > 292.5f && angle <= 337.5f)
        {
            current_Direction = Direction.Direction_BottomLeft;
        }
    }
    /// <summary>
    /// 获得方向的角度
    /// </summary>
    /// <returns>The angle by dir.</returns>
	protected Vector3 GetAngleByDir()
	{
		// Direction_None matches no branch and returns this zero vector. The diagonal vectors are
		// about 0.707 long, not unit length.
		Vector3 dir = Vector3.zero;

        if(current_Direction == Direction.Direction_Down)
        {
            dir = Vector3.down;
        }
        else if(current_Direction == Direction.Direction_Up)
        {
            dir = Vector3.up;
        }
        else if(current_Direction == Direction.Direction_Left)
        {
            dir = Vector3.left;
        }
        else if(current_Direction == Direction.Direction_Right)
        {
            dir = Vector3.right;
        }
        else if(current_Direction == Direction.Direction_TopLeft)
        {
            dir = new Vector3(-0.5f, 0.5f, 0f);
        }
        else if(current_Direction == Direction.Direction_TopRight)
        {
            dir = new Vector3(0.5f, 0.5f, 0f);
        }
        else if(current_Direction == Direction.Direction_BottomLeft)
        {
            dir = new Vector3(-0.5f, -0.5f, 0f);
        }
        else if(current_Direction == Direction.Direction_BottomRight)
        {
            dir = new Vector3(0.5f, -0.5f, 0f);
        }

        return dir;
	}
    /// <summary>
    /// 更新精灵
    /// </summary>
	protected virtual void UpdateSprite()
	{
        // For a child named "Hero" in Action_Type_Move facing Direction_TopLeft, the prefix is
        // "Hero_2_4": facing 8 minus 4 gives the TopRight frames, which the flip below mirrors.
        spriteData.spriteAnimation.namePrefix = spriteData.child.name + "_" +(int)current_Action + "_" + ((int)current_Direction > 5 ? (int)current_Direction - 4 : (int)current_Direction) ;

        // 翻转精灵
        if(current_Direction == Direction.Direction_Left || current_Direction == Direction.Direction_TopLeft || current_Direction == Direction.Direction_BottomLeft)
        {
            spriteData.sprite.flip = UIBasicSprite.Flip.Horizontally;
        }
        else
        {
            spriteData.sprite.flip = UIBasicSprite.Flip.Nothing;
        }
	}
    /// <summary>
    /// 更新深度
    /// </summary>
    protected void UpdateDepth()
    {
        // A lower local y gives a higher depth, so characters lower on screen draw in front; for
        // example, y = -120.7 gives depth 120, because the cast truncates toward zero.
        spriteData.sprite.depth = -(int)transform.localPosition.y;
    }
    /// <summary>
    /// 初始化，子类重写
    /// </summary>
	protected virtual void Init()
	{}
    /// <summary>
    /// 待机
    /// </summary>
	protected virtual void Idle()
	{}
    /// <summary>
    /// 偏转待机
    /// </summary>
    protected virtual void IdleToMove()
	{}
    /// <summary>
    /// 移动
    /// </summary>
	protected virtual void Move()
	{}
    /// <summary>
    /// 死亡方法
    /// </summary>
    public virtual void Dead()
    {}
}

/*
 * Drives one pooled 3D coin from spawn to collection. Init gives it a random horizontal push, and
 * each of its first three ground hits launches it again with a smaller random upward force. The
 * coin is absorbed two seconds after the fourth hit or three seconds after Init, whichever comes
 * first. Absorbing tweens it to a fixed local point; when the tween finishes, it is removed from
 * GameLogin3D, returned to the pool and its value is added through GameListener.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CoinCtrl : BaseUI 
{
    //数字
    private BigInteger _showNumber;
    public string showNumberText = string.Empty;
     
    private Rigidbody rigid;
    int count = 0;//计数碰撞地面的次数
    public bool needDestroy = false;
    public bool isMoving = false;   //判断金币是否正在移动
    private float curTime = 0;

    private TweenPosition pos;

    private float directionX;    //金币在X轴的方向
    private float directionZ;    //金币在Z轴的方向

	void Awake () 
    {
        rigid = GetComponent<Rigidbody>();
	} 

    //初始化
    public void Init(BigInteger showNum)
    {
        // The horizontal force components are fixed once per Init and reused on every bounce, so
        // the coin keeps drifting in the same direction.
        directionX = UnityEngine.Random.Range(-25f, 25f);
        directionZ = UnityEngine.Random.Range(-25f, 25f);
        _showNumber = new BigInteger(showNum);
        // These counters and flags are reset here because the coin object is returned to
        // GameObjectPool; a reused coin that still had isMoving true would never be absorbed.
        count = 0;
        needDestroy = false;
        isMoving = false;
        Coin3DAnimation();
        curTime = Time.time;
        showNumberText = showNum.ToString();
    }


    /// <summary>
    /// 金币3D动画(金币据上一次状态来,并且随机一个向上的抛物线)
    /// </summary>
    private void Coin3DAnimation()
    {
        // The upward force shrinks with each bounce: count 0 gives 0, so the first push is
        // horizontal only; count 1 gives 175–225; count 2 gives 100–125; count 3 gives 75–100.
        float directionY = count == 0 ? 0f : count == 1 ? UnityEngine.Random.Range(175f, 225f) : count == 2 ? UnityEngine.Random.Range(100f, 125f) : UnityEngine.Random.Range(75f, 100f);
        rigid.AddForce(new Vector3(directionX, directionY, directionZ));
    }

    IEnumerator WaitForAbsorb()
    {
        yield return new WaitForSeconds(2f);
        AbsorbCoin();
    }

	
    /// <summary>
    /// 被吸收金币
    /// </summary>
    public void AbsorbCoin()
    {
        if (isMoving == false )
        {
            isMoving = true;

            // The 0.5 s tween's finish callback does the removal and crediting, while the floating
            // amount text and the sound below start at once.
            pos = UITweener.Begin<TweenPosition>(gameObject,0.5f);
            pos.SetOnFinished(new EventDelegate(()=>
            {
                GameObject.Destroy(pos);
                MonoSingleton<GameLogin3D>.ShareInstance.RemoveCoin(gameObject);
                GameObjectPool.ShareInstance.Destory(Pool_Type_Enum.E_Coin3DObj, gameObject);
                MainGameTitleManager.ShareInstance.GetCoinAnimation();
                MonoSingleton<GameListener>.ShareInstance.AddCoin(_showNumber);
                
            }));
            pos.from = transform.localPosition;
            pos.to = new Vector3(-0.18f, -3.926f,12.16251f);
            pos.PlayForward();

            GameObjectPool.ShareInstance.CreateFont(transform.localPosition, Font_Type_Enum.E_Gold, new BigNumber(_showNumber.ToString()).ToHeString());
            MonoSingleton<MusicProxyManager>.ShareInstance.PlayCoinGet();
        }
    }
    

    void OnCollisionEnter(Collision other)
    {
        if (other.collider.name.Equals("Ground"))
        {
            count++;
            // Hits 1 to 3 launch the coin again; from the fourth hit on, needDestroy makes sure
            // the two-second wait is started only once.
            if (count < 4)
            {
                Coin3DAnimation();
            }
            else
            {
                if (!needDestroy && !isMoving)
                {
                    needDestroy = true;
                    StartCoroutine(WaitForAbsorb());
                }
            }
        }
    }

    void Update()
    {
        // This is the time-based trigger, measured from the curTime set in Init; the isMoving
        // check in AbsorbCoin stops it from restarting the tween on every later frame.
        if(Time.time - curTime >= 3 && isMoving == false )
        {
            AbsorbCoin();
        }
    }
}

/*
 * Forwards account, charge, purchase and named begin and complete events from C# to methods of the
 * same names on the current Android activity, through Unity's Java bridge. Each call looks up the
 * UnityPlayer class, reads its static currentActivity, invokes the method and disposes both Java
 * handles through using. The activity must define each method with matching parameter types, or
 * the call fails at run time.
 */
using UnityEngine;

public class DataRecorder : MonoBehaviour
{
    /// <summary>
    /// set user info
    /// </summary>
    /// <param name="accoundId">user id</param>
    /// <param name="level">user level</param>
    public static void SetAccount(string accoundId, int level)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // accoundId goes over as a Java String and level as an int, so the Java method
                // needs a (String, int) signature.
                jo.Call("SetAccount", accoundId, level);
            }
        }
    }

    /// <summary>
    /// 充值成功时调用此方法
    /// </summary>
    public static void ChargeSuccess()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ChargeSuccess");
            }
        }
    }

    /// <summary>
    /// 记录玩家充值行为
    /// </summary>
    public static void Purchase(string name, int num, double price)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // price is passed as a Java double, giving a (String, int, double) signature.
                jo.Call("Purchase", name, num, price);
            }
        }
    }

    public static void Begin(string name)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Begin", name);
            }
        }
    }

    public static void Completed(string name)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Completed", name);
            }
        }
    }
}

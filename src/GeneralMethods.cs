/*
 * Static helpers for string-to-number conversion, numeric and blank string checks, rounding vector
 * components, random chance rolls and listing an object's direct children. The methods are
 * independent: only IsNumeric depends on another helper, using StringIsNull first, and
 * OnProbabilityPercent forwards to OnProbability.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = System.Random;
using System.Security.Cryptography;

public class GeneralMethods
{
    public static int ConvertInt(string value)
    {
        // Convert.ToInt32 returns 0 for null and throws FormatException or OverflowException for
        // text that is not a valid Int32.
        return Convert.ToInt32(value);
    }

    public static float ConvertFloat(string value)
    {
        // Parsing follows the current culture's decimal separator.
        return Convert.ToSingle(value);
    }

    public static long ConvertLong(string value)
    {
        return Convert.ToInt64(value);
    }

    public static double ConvertDouble(string value)
    {
        return Convert.ToDouble(value);
    }

    public static bool IsNumeric(string value)
    {
        if (StringIsNull(value))
        {
            return false;
        }
        // Accepts an optional sign followed by one or more digits, so a bare "-" or "+" and
        // decimals like "1.5" fail.
        bool isNum = System.Text.RegularExpressions.Regex.IsMatch(value, @"^[+-]?\d+$");
        // Only non-blank strings reach the regex, so null or whitespace returns false without
        // logging.
        if (!isNum)
        {
            DebugEx.LogError(value + " isNot Number");
        }
        return isNum;
    }

    public static bool StringIsNull(string value)
    {
        // Whitespace-only strings count as null as well as null and the empty string.
        if (value == null  || value.Trim().Equals(string.Empty))
        {
            return true;
        }
        return false;
    }

    public static Vector2 Vector2ToRound(Vector2 value, int decimals)
    {
        // Math.Round rounds midpoints to even by default, so with decimals 0 a component of 2.5
        // becomes 2; decimals outside 0 to 15 throws.
        return new Vector2((float)System.Math.Round(value.x, decimals), (float)System.Math.Round(value.y, decimals));
    }

    public static Vector3 Vector3ToRound(Vector3 value, int decimals)
    {
        return new Vector3((float)System.Math.Round(value.x, decimals), (float)System.Math.Round(value.y, decimals), (float)System.Math.Round(value.z, decimals));
    }

    public static bool OnProbability(float value)
    {
        if (value >= 1f)
        {
            return true;
        }

        if (value <= 0f)
        {
            return false;
        }

        byte[] buffer = new byte[4];
        using (RNGCryptoServiceProvider serviceProvider = new RNGCryptoServiceProvider())
        {
            serviceProvider.GetBytes(buffer);
        }
        // A fresh Random is seeded from four cryptographic bytes on each call.
        int seed = BitConverter.ToInt32(buffer, 0);

        Random ran = new Random(seed);
        int index = ran.Next(100);
        // Next(100) yields 0 to 99. Example: value 0.25 makes 25 of the 100 indices succeed; value
        // 0.255 gives 25.5, so indices 0 to 25 succeed, which is 26 in 100.
        if (index < (value * 100))
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 是否百分数概率
    /// </summary>
    /// <param name="value">百分数</param>
    /// <returns></returns>
    public static bool OnProbabilityPercent(float value)
    {
        // Example: 25 becomes 0.25, a 25 percent chance.
        return OnProbability(value / 100f);
    }

    public static List<GameObject> GetChildren(GameObject obj)
    {
        List<GameObject> list = new List<GameObject>();
        // Walks only direct children in sibling order; grandchildren are not included.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Transform go = obj.transform.GetChild(i);
            if (go != obj.transform)
                list.Add(go.gameObject);
        }
        return list;
    }
}

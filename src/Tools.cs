/*
 * Gathers independent static helpers. These cover UTF-8 file reads and writes, plain or through
 * EncryptTool; angles and distances between two points; seconds formatted as clock or unit
 * strings; rounding; random chance checks; and zombie HP and coin curves built with NumberInfo,
 * BigInteger and BigNumber. Others split numbers into a one-leading-digit form and a digit count,
 * ease values, convert world positions to UI positions through a game camera, and produce MD5 hex
 * digests and Unix timestamps. The coin methods call the HP methods, and the day-time formatters
 * share the DoubleTo* helpers.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;

/// <summary>
/// 工具类方法撒
/// </summary>
public static class Tools
{
    public static string dbFolder = "dbFolder";

    public static string GetDeviceID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// 生成Hash表
    /// </summary>
    /// <param name="parmList"></param>
    /// <returns></returns>
    public static Hashtable CreateHash(params object[] parmList)
    {
        var hash = new Hashtable();
        // Arguments are read as alternating key and value, so CreateHash("a", 1, "b", 2) gives a →
        // 1 and b → 2; an odd count throws when parmList[i + 1] runs past the end, and a repeated
        // key throws from Hashtable.Add.
        for (int i = 0; i < parmList.Length; i += 2)
        {
            hash.Add(parmList[i].ToString(), parmList[i + 1]);
        }
        return hash;
    }


    public static string ReadStringFromFile(string path)
    {
        try
        {
            // A missing path is reported as an IOException, the same type the catch passes on, so
            // callers see one exception type for both cases.
            if (!File.Exists(path))
            {
                throw new IOException("File not exists!");
            }
            using (FileStream stream = new FileStream(path, FileMode.Open))
            {
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                string text = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();
                stream.Close();
                stream.Dispose();
                return text;
            }
        }
        catch (IOException e)
        {
            throw e;
        }
    }

    /// <summary>
    /// 读取解密后的String
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string ReadDecryptStringFromFile(string path)
    {
        try
        {
            if (!File.Exists(path))
            {
                throw new IOException("File not exists!");
            }
            using (FileStream stream = new FileStream(path, FileMode.Open))
            {
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                string text = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();
                stream.Close();
                stream.Dispose();
                // The whole file is read as UTF-8 text and handed to EncryptTool.Decrypt, so this
                // reads files produced by WriteEncryptStringToFile.
                return EncryptTool.Decrypt(text);
            }
        }
        catch (IOException e)
        {
            throw e;
        }
    }

    /// <summary>
    /// 将String写入至文件
    /// </summary>
    /// <param name="path"></param>
    /// <param name="text"></param>
    public static void WriteStringToFile(string path, string text)
    {
        try
        {
            // FileMode.Create makes a new file or empties an existing one, so old contents are
            // replaced; the directory must already exist.
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);
                writer.Write(text);
                writer.Flush();
                writer.Close();
                writer.Dispose();
                stream.Close();
                stream.Dispose();
            }
        }
        catch (IOException e)
        {
            throw e;
        }
    }
    /// <summary>
    /// 加密过的String Write
    /// </summary>
    /// <param name="path"></param>
    /// <param name="text"></param>
    public static void WriteEncryptStringToFile(string path, string text)
    {
        try
        {
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);
                // The text is encrypted before writing, and the UTF-8 writer puts a byte-order
                // mark first, which the UTF-8 reader in ReadDecryptStringFromFile skips.
                writer.Write(EncryptTool.Encrypt(text));
                writer.Flush();
                writer.Close();
                writer.Dispose();
                stream.Close();
                stream.Dispose();
            }
        }
        catch (IOException e)
        {
            throw e;
        }
    }

    public static float[] CalcBetweenTwoObjects(GameObject go1, GameObject go2)
    {
        // The result is {angle in degrees, distance}; a null object returns {0, 0}.
        float[] parm = new float[2];

        if (go1 == null || go2 == null)
        {
            return parm;
        }

        float angle = 0f;
        float neibianHasSqart = 0f;

        //第一种情况，在一和四的位置，只用算一个角度就行了
        if ((go1.transform.localPosition.x < 0 && go2.transform.localPosition.x > 0) || (go1.transform.localPosition.x > 0 && go2.transform.localPosition.x < 0))
        {
            // Both branches give the horizontal gap |x2 − x1|: with x1 = −3 and x2 = 4 the signs
            // differ and 3 + 4 = 7, while x1 = 2 and x2 = 5 give |2 − 5| = 3.
            neibianHasSqart = Mathf.Abs(Mathf.Abs(go1.transform.localPosition.x) + Mathf.Abs(go2.transform.localPosition.x));
        }
        else
        {
            neibianHasSqart = Mathf.Abs(Mathf.Abs(go1.transform.localPosition.x) - Mathf.Abs(go2.transform.localPosition.x));
        }

        //斜边是多少
        float diagonalLine = Vector3.Distance(go2.transform.localPosition, go1.transform.localPosition);

        // acos(horizontal gap / distance), times 57.29578 to turn radians into degrees, is the
        // angle to the horizontal, and each branch places it so 0 points down, 90 right, 180 up
        // and 270 left. For example, go1 at (0, 0) and go2 at (3, 4) give acos(0.6) ≈ 53.13 and
        // 53.13 + 90 = 143.13. Equal positions divide 0 by 0 and give NaN.
        if (go2.transform.localPosition.y >= go1.transform.localPosition.y && go2.transform.localPosition.x >= go1.transform.localPosition.x)
        {
            angle = Mathf.Acos(neibianHasSqart / diagonalLine) * 57.29578f + 90;
        }
        else if (go2.transform.localPosition.y < go1.transform.localPosition.y && go2.transform.localPosition.x >= go1.transform.localPosition.x)
        {
            angle = 90 - Mathf.Acos(neibianHasSqart / diagonalLine) * 57.29578f;
        }
        else if (go2.transform.localPosition.y >= go1.transform.localPosition.y && go2.transform.localPosition.x < go1.transform.localPosition.x)
        {
            angle = 90 - Mathf.Acos(neibianHasSqart / diagonalLine) * 57.29578f + 180;
        }
        else if (go2.transform.localPosition.y < go1.transform.localPosition.y && go2.transform.localPosition.x < go1.transform.localPosition.x)
        {
            angle = Mathf.Acos(neibianHasSqart / diagonalLine) * 57.29578f + 270;
        }
        parm[0] = angle;
        parm[1] = diagonalLine;

        return parm;
    }
    /// <summary>
    /// if two transform position is same , calculation is wrong .
    /// </summary>
    /// <param name="pos1"></param>
    /// <param name="pos2"></param>
    /// <returns></returns>
    public static float CalcBetweenTwoObjects(Vector3 pos1, Vector3 pos2)
    {
        // Same steps as the GameObject overload, returning only the angle: pos1 (0, 0, 0) and pos2
        // (0, −4, 0) take the second branch, 90 − 90 = 0.
        float angle = 0f;
        float neibianHasSqart = 0f;

        //第一种情况，在一和四的位置，只用算一个角度就行了
        if ((pos1.x < 0 && pos2.x > 0) || (pos1.x > 0 && pos2.x < 0))
        {
            neibianHasSqart = Mathf.Abs(Mathf.Abs(pos1.x) + Mathf.Abs(pos2.x));
        }
        else
        {
            neibianHasSqart = Mathf.Abs(Mathf.Abs(pos1.x) - Mathf.Abs(pos2.x));
        }

        //斜边是多少
        float diagonalLine = Vector3.Distance(pos2, pos1);

        if (pos2.y >= pos1.y && pos2.x >= pos1.x)
        {
            angle = Mathf.Acos(neibianHasSqart / diagonalLine) * 57.29578f + 90;
        }
        else if (pos2.y < pos1.y && pos2.x >= pos1.x)
        {
            angle = 90 - Mathf.Acos(neibianHasSqart / diagonalLine) * 57.29578f;
        }
        else if (pos2.y >= pos1.y && pos2.x < pos1.x)
        {
            angle = 90 - Mathf.Acos(neibianHasSqart / diagonalLine) * 57.29578f + 180;
        }
        else if (pos2.y < pos1.y && pos2.x < pos1.x)
        {
            angle = Mathf.Acos(neibianHasSqart / diagonalLine) * 57.29578f + 270;
        }

        return angle;
    }

    /// <summary>
    /// 分秒格式
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static string ParseSecondsToMMSS(int seconds)
    {
        string ret = string.Empty;
        string mm = string.Empty;
        string ss = string.Empty;

        // Minutes are not capped at 59 and each part is padded to two digits: 3725 gives "62:05".
        mm = (seconds / 60) >= 10 ? (seconds / 60).ToString() : "0" + (seconds / 60).ToString();
        ss = (seconds % 60) >= 10 ? (seconds % 60).ToString() : "0" + (seconds % 60).ToString();

        ret = mm + ":" + ss;
        return ret;
    }

    public static string ParseSecondsToMMSS(float seconds)
    {
        // The cast drops the fraction, so 59.9 prints as "00:59".
        return ParseSecondsToMMSS((int)seconds);
    }
    /// <summary>
    /// 时分秒格式
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static string ParseSecondsToHHMMSS(int seconds)
    {
        string ret = string.Empty;
        string hh = string.Empty;
        string mm = string.Empty;
        string ss = string.Empty;

        // The padded hour string is parsed back to subtract whole hours. For 3725, hh is "01", mm
        // is (3725 − 3600) / 60 = 2 → "02" and ss is 5, giving "01:02:05"; hours are not wrapped
        // at 24.
        hh = (seconds / (60 * 60)) >= 10 ? (seconds / (60 * 60)).ToString() : "0" + (seconds / (60 * 60)).ToString();
        mm = ((seconds - 3600 * int.Parse(hh)) / 60) >= 10 ? ((seconds - 3600 * int.Parse(hh)) / 60).ToString() : "0" + ((seconds - 3600 * int.Parse(hh)) / 60).ToString();
        ss = (seconds % 60) >= 10 ? (seconds % 60).ToString() : "0" + (seconds % 60).ToString();

        ret = hh + ":" + mm + ":" + ss;
        return ret;
    }

    public static string ParseSecondsToDayTime(double seconds)
    {
        double day = 0;
        // For 90061 seconds, h is 25, m is 1 and s is 1; because h exceeds 24 it splits into 1 day
        // and 1 hour, printed "1天 01:01" with seconds dropped. Smaller inputs keep more detail:
        // 3725 gives "01:02:05" and 125 gives "02:05".
        double h = Math.Floor(seconds / 3600);
        double m = Math.Floor((seconds - (h * 3600)) / 60);
        double s = Math.Floor((seconds - (h * 3600)) % 60);
        // Days split off only above 24 hours, so exactly 86400 seconds stays in the hour form as
        // "24:00:00".
        if (h > 24)
        {
            day = Math.Floor(h / 24);
            h = h % 24;
        }
        if (day > 0)
        {
            return DoubleToSingleZero(day) + "天" + " " + (h >= 10 ? DoubleToSingleZero(h) : "0" + DoubleToSingleZero(h)) + ":" + (m >= 10 ? DoubleToSingleZero(m) : "0" + DoubleToSingleZero(m));
        }
        else if (day <= 0 && h > 0)
        {
            return (h >= 10 ? DoubleToSingleZero(h) : "0" + DoubleToSingleZero(h)) + ":" + (m >= 10 ? DoubleToSingleZero(m) : "0" + DoubleToSingleZero(m)) + ":"
                + (s >= 10 ? DoubleToSingleZero(s) : "0" + DoubleToIntString(s));
        }
        else
        {
            return (m >= 10 ? DoubleToSingleZero(m) : "0" + DoubleToSingleZero(m)) + ":" + (s >= 10 ? DoubleToSingleZero(s) : "0" + DoubleToSingleZero(s));
        }
    }
    public static string DoubleToIntString(double doul)
    {
        return string.Format("{0:g}", doul);
    }
    public static string DoubleToSingleTwo(double doul)
    {
        return doul.ToString("0.00");
    }
    /// <summary>
    /// The "0" format prints no decimals; the formatters here pass floored values, so only whole
    /// numbers reach it.
    /// </summary>
    public static string DoubleToSingleZero(double doul)
    {
        return doul.ToString("0");
    }
    /// <summary>
    /// 时分格式
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static string ParseSecondsToHHMMDD(int seconds)
    {
        double day = 0;
        // Float division then floor gives whole hours, and the parts are unpadded with unit
        // characters: 3725 gives "1时2分5秒" and 90061 gives "1天 1时1分".
        double h = Math.Floor(seconds / 3600f);
        double m = Math.Floor((seconds - (h * 3600)) / 60);
        double s = Math.Floor((seconds - (h * 3600)) % 60);
        if (h > 24)
        {
            day = Math.Floor(h / 24);
            h = h % 24;
        }
        if (day > 0)
        {
            return DoubleToSingleZero(day) + "天" + " " + DoubleToSingleZero(h) + "时" + DoubleToSingleZero(m) + "分";
        }
        else if (day <= 0 && h > 0)
        {
            return DoubleToSingleZero(h) + "时" + DoubleToSingleZero(m) + "分" + DoubleToSingleZero(s) + "秒";
        }
        else
        {

            return DoubleToSingleZero(m) + "分" + DoubleToSingleZero(s) + "秒";
        }
    }
    /// <summary>
    /// double 四舍五入
    /// </summary>
    /// <param name="value"></param>
    /// <param name="digit"></param>
    /// <returns></returns>
    public static double Round(double value, int digit)
    {
        // Adding 0.5 and flooring rounds halves upward: Round(1.25, 1) is 12.5 + 0.5 = 13 → 1.3,
        // and Round(−1.25, 1) is −12 → −1.2.
        double v = Math.Pow(10, digit);
        double v1 = value * v + 0.5;
        double v2 = Math.Floor(v1);

        return v2 / v;
    }

    #region 概率函数
    /// <summary>
    /// 随机产生概率 value[0-1]
    /// </summary>
    /// <returns></returns>
    public static bool OnProbability(float value)
    {
        // Values of 1 or more always succeed and 0 or less always fail, without drawing a random
        // number.
        if (value >= 1f)
        {
            return true;
        }
        else if (value <= 0f)
        {
            return false;
        }
        else
        {
            // Range with int arguments excludes 100, so the draw is one of 100 values from 0 to
            // 99. A value of 0.5 succeeds on 0 to 49, which is 50 out of 100.
            int _rand = UnityEngine.Random.Range(0, 100);
            // The bound is a float, so fractional percentages round up: 0.333 gives 33.3, which
            // passes draws 0 to 33, 34 out of 100.
            if (_rand < (value * 100))
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 随机产生概率 value[0-100]
    /// </summary>
    /// <returns></returns>
    public static bool OnProbabilityPercent(float value)
    {
        // The percent is scaled to a fraction, so 25 becomes 0.25.
        return OnProbability(value / 100f);
    }
    #endregion

    /// <summary>
    /// 通过角度和距离计算位置
    /// </summary>
    /// <param name="point"></param>
    /// <param name="angle"></param>
    /// <param name="distance"></param>
    /// <returns></returns>
    public static Vector3 GetVector3ByAngle(Vector3 point, float angle, float distance)
    {
        // The +x unit vector is rotated by angle degrees about z, so 90 points along +y: point (1,
        // 1, 0), angle 90 and distance 2 give (1, 3, 0).
        Quaternion quat = Quaternion.Euler(0, 0, angle);
        Vector3 up = new Vector3(1f, 0f, 0f);
        Vector3 dir = (quat * up).normalized;
        return point + dir * distance;
    }

    /// <summary>
    /// 获取僵尸快的的hp
    /// 1.57^n
    /// </summary>
    /// <param name="gateLevel"></param>
    /// <returns></returns>
    public static BigInteger GetZombieNormalHP(int gateLevel)
    {
        //上限是150关
        int level1 = Math.Min(gateLevel, 150);
        // Up to level 150 the HP is 32 × 1.57^level, and beyond that it is 32 × 1.57^150 ×
        // 1.7^(level − 150). Level 2 gives 32 × 2.4649 = 78.8768 before NumberInfo.ToIntString
        // turns it into a base-10 integer string. A level of 0 or less skips the loop and gives
        // 32.
        int level2 = Math.Max(gateLevel - 150, 0);

        if (gateLevel <= 150)
        {
            NumberInfo v = new NumberInfo(1d);
            for (int i = 0; i < level1; i++)
            {
                v *= new NumberInfo(1.57f);
            }
            NumberInfo mNum = new NumberInfo(32d);
            v *= mNum;

            BigInteger num1 = new BigInteger(v.ToIntString(), 10);
            return num1;
        }
        else
        {
            NumberInfo v1 = new NumberInfo(1d);
            for (int i = 0; i < level1; i++)
            {
                v1 *= new NumberInfo(1.57f);
            }
            NumberInfo mNum1 = new NumberInfo(32d);
            v1 *= mNum1;

            NumberInfo v2 = new NumberInfo(1d);
            for (int i = 0; i < level2; i++)
            {
                v2 *= new NumberInfo(1.7f);
            }

            NumberInfo v3 = v1 * v2;
            BigInteger num2 = new BigInteger(v3.ToIntString(), 10);
            return num2;
        }
    }

    /// <summary>
    /// 获取僵尸快的的hp
    /// 1.62^n
    /// [if gateLevel > 150] 1.62^(150) * 32 * 1.92^(gateLevel-150)
    /// </summary>
    /// <param name="gateLevel"></param>
    /// <returns></returns>
    public static BigInteger GetZombieBossHP(int gateLevel)
    {
        //上限是150关
        int level1 = Math.Min(gateLevel, 150);
        int level2 = Math.Max(gateLevel - 150, 0);

        // Same two-stage growth as GetZombieNormalHP, with factors 1.62 up to level 150 and 1.92
        // beyond it.
        if (gateLevel <= 150)
        {
            NumberInfo v = new NumberInfo(1d);
            for (int i = 0; i < level1; i++)
            {
                v *= new NumberInfo(1.62f);
            }
            NumberInfo mNum = new NumberInfo(32d);
            v *= mNum;

            BigInteger num1 = new BigInteger(v.ToIntString(), 10);
            return num1;
        }
        else
        {
            NumberInfo v1 = new NumberInfo(1d);
            for (int i = 0; i < level1; i++)
            {
                v1 *= new NumberInfo(1.62f);
            }
            NumberInfo mNum1 = new NumberInfo(32d);
            v1 *= mNum1;

            NumberInfo v2 = new NumberInfo(1d);
            for (int i = 0; i < level2; i++)
            {
                v2 *= new NumberInfo(1.92f);
            }

            NumberInfo v3 = v1 * v2;
            BigInteger num2 = new BigInteger(v3.ToIntString(), 10);
            return num2;
        }
    }

    /// <summary>
    /// 僵尸血量 * 3 / level
    /// </summary>
    /// <param name="gateLevel"></param>
    /// <returns></returns>
    public static BigNumber GetZombieNormalCoin(int gateLevel)
    {
        // Level 1 pays a fixed 100, and other levels pay 3 / level times the HP, so level 2 pays
        // 1.5 × HP. Before the BigNumber parse, the factor goes through float ToString and the HP
        // gets ".0" appended.
        if (gateLevel == 1)
        {
            return new BigNumber("100.0");
        }
        BigInteger hp = GetZombieNormalHP(gateLevel);
        return new BigNumber(((1f / gateLevel) * 3f).ToString()) * new BigNumber(hp.ToString() + ".0");
    }

    public static BigNumber GetZombieBossCoin(int gateLevel)
    {
        if (gateLevel == 1)
        {
            return new BigNumber("130.0");
        }
        BigInteger hp = GetZombieBossHP(gateLevel);
        // The boss divides by level − 1, so level 2 pays 3 × HP and level 4 pays 1 × HP; level 1
        // is fixed at 130.
        return new BigNumber(((1f / (gateLevel - 1)) * 3f).ToString()) * new BigNumber(hp.ToString() + ".0");
    }

    /// <summary>
    /// 获取一个值的零的个数,并且输出要格式化后的数据
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static int GetZeroByNumber(double value, out double v1)
    {
        string reuslt = string.Empty;
        // The count is the number of digits before the decimal point minus one, and v1 moves the
        // point to after the first digit, so value ≈ v1 × 10^count: 12345.6 gives 4 and 1.23456.
        // Exponent output such as "1.2E+20" is first rewritten in plain digits, giving 20 and 1.2.
        // Values below 1 are not shifted, so 0.5 gives 0 and 0.5.
        string v = value.ToString();
        if (v.Contains("E"))
        {
            v = value.ToString("0.###################");
        }
        int len = 0;
        if (v.Contains("."))
        {
            len = v.IndexOf('.') - 1;
            reuslt = v.Replace(".", string.Empty);
        }
        else
        {
            len = v.Length - 1;
            reuslt = v;
        }
        reuslt = reuslt.Substring(0, 1) + "." + reuslt.Substring(1, reuslt.Length - 1);
        v1 = double.Parse(reuslt);
        return len;
    }
    /// <summary>
    /// 获取一个值的零的个数,并且输出要格式化后的数据
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static int GetZeroByNumber(string value, out double v1)
    {
        string reuslt = string.Empty;
        // The same split on a string of plain digits, so "987" gives 2 and 9.87; an empty string
        // throws at Substring.
        string v = value;
        int len = 0;
        if (v.Contains("."))
        {
            len = v.IndexOf('.') - 1;
            reuslt = v.Replace(".", string.Empty);
        }
        else
        {
            len = v.Length - 1;
            reuslt = v;
        }
        reuslt = reuslt.Substring(0, 1) + "." + reuslt.Substring(1, reuslt.Length - 1);
        v1 = double.Parse(reuslt);
        return len;
    }
    /// <summary>
    /// 字符串格式转大数公式
    /// </summary>
    /// <param name="num1"></param>
    /// <param name="num2"></param>
    /// <returns></returns>
    public static BigInteger SubTwoNumberStringInt(string num1, string num2)
    {
        BigInteger intValue1 = new BigInteger(num1, 10);
        BigInteger intValue2 = new BigInteger(num2, 10);
        // Both strings are parsed in base 10, so "1000" and "1" give 999.
        return intValue1 - intValue2;
    }

    /// <summary>
    /// 将double数据类型转为大数BigInteger
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static BigInteger ConvertBigInteger(double value)
    {
        // Truncation moves toward zero and "F0" prints without an exponent, so 3.9 gives 3, −3.9
        // gives −3 and 1.5e20 gives 150000000000000000000.
        return ConvertBigInteger(Math.Truncate(value).ToString("F0"));
    }
    public static BigInteger ConvertBigInteger(string value)
    {
        BigInteger intValue1 = new BigInteger(value, 10);
        return intValue1;
    }

    /// <summary>
    /// 是否是数字
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static bool IsNumber(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        for (int i = 0; i < str.Length; i++)
        {
            // char.IsNumber accepts any Unicode numeric character, so full-width digits and '½'
            // pass, while a sign or decimal point fails: "-1" and "1.5" return false.
            if (!char.IsNumber(str[i]))
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// 获取农夫命中的次数
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static int GetFarmerHitNumber(int level)
    {
        // Integer division adds one hit per 20 levels: levels 0 to 19 give 5, 20 gives 6 and 45
        // gives 7.
        return 5 + level / 20;
    }

    #region 效果

    /// <summary>
    /// 展示英雄类型的击中效果
    /// </summary>
    /// <param name="farmerType"></param>
    /// <param name="point"></param>
    public static void ShowHitEffectByHero(Farmer_Type farmerType, Vector3 point)
    {
        string showResourece = string.Empty;
        showResourece = "Effects/Hit/Effect_Ace_boom";
        if (!string.IsNullOrEmpty(showResourece))
        {
            var ins = ResourceManager.ShareInstance.LoadSyncInstantiate(showResourece, point) as GameObject;
            // Whatever scale the new instance has is overwritten with (1, 1, 1).
            ins.transform.localScale = Vector3.one;
        }
    }

    #endregion

    /// <summary>
    /// 根据Vector3获取角度
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public static float GetAngleByNormal(Vector3 point)
    {
        // Atan2 covers all four quadrants and returns −180 to 180: (0, 1) gives 90 and (0, −1)
        // gives −90. It inverts the direction built by GetVector3ByAngle, while
        // CalcBetweenTwoObjects gives this angle plus 90, modulo 360.
        return Mathf.Atan2(point.y, point.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// 平滑过渡 Vector3
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static Vector3 HermiteVector3(Vector3 start, Vector3 end, float value)
    {
        return new Vector3(HermiteFloat(start.x, end.x, value), HermiteFloat(start.y, end.y, value), HermiteFloat(start.z, end.z, value));
    }
    /// <summary>
    /// 平滑过度 float
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static float HermiteFloat(float start, float end, float value)
    {
        // The weight t²(3 − 2t) eases in and out: 0.25 gives 0.15625 and 0.5 gives 0.5. Lerp
        // clamps the weight, so value should stay within 0 to 1; 1.5 gives weight 0 and returns
        // start.
        return Mathf.Lerp(start, end, value * value * (3.0f - 2.0f * value));
    }

    /// <summary>
    /// 世界坐标转换为mGUI将坐标
    /// </summary>
    /// <param name="worldPos"></param>
    /// <returns></returns>
    public static Vector3 ConvertWorldPosToUIPos(Vector3 worldPos)
    {
        if (GameManager.ShareInstance != null && GameManager.ShareInstance.MCameraGAME != null)
        {
            Vector3 result = GameManager.ShareInstance.MCameraGAME.WorldToScreenPoint(worldPos);
            // Screen pixels map to a centred space of −540 to 540 across and −960 to 960 up, with
            // z set to 0: the screen centre becomes (0, 0) and the right edge x 540. Screen.width
            // / 2 uses integer division.
            result = new Vector3((result.x - Screen.width / 2) / (Screen.width / 2) * 540, (result.y - Screen.height / 2) / (Screen.height / 2) * 960, 0f);
            return result;
        }
        else if (PkManager.ShareInstance != null && PkManager.ShareInstance.MCameraGAME != null)
        {
            Vector3 result = PkManager.ShareInstance.MCameraGAME.WorldToScreenPoint(worldPos);
            result = new Vector3((result.x - Screen.width / 2) / (Screen.width / 2) * 540, (result.y - Screen.height / 2) / (Screen.height / 2) * 960, 0f);
            return result;
        }
        else
        {
            // With neither camera available, the world position comes back unchanged.
            return worldPos;
        }
    }

    /// <summary>
    /// 32位MD5加密
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string MD5(string str)
    {
        // The bytes come from Encoding.Default, so the digest of non-ASCII text depends on the
        // platform's default encoding; the 16 hash bytes become 32 lowercase hex characters
        // through "x2".
        byte[] hashBytes = Encoding.Default.GetBytes(str);
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] results = md5.ComputeHash(hashBytes, 0, hashBytes.Length);
        StringBuilder md5Str = new StringBuilder();
        for (int i = 0; i < results.Length; i++)
        {
            md5Str.Append(results[i].ToString("x2"));
        }
        return md5Str.ToString();
    }
    /// <summary>
    /// 获取时间戳
    /// </summary>
    /// <returns></returns>
    public static string GetTimeTemp()
    {
        // Seconds since the Unix epoch in UTC; Convert.ToInt64 rounds the fraction to the nearest
        // whole second rather than truncating.
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
    }
}

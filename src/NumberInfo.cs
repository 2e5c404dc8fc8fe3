/*
 * Holds a non-negative value as a double mantissa _number and a power-of-ten count _zeroCount, so
 * the value is _number × 10^_zeroCount. Constructors and operators end with the same
 * normalisation: a negative mantissa turns the whole value into zero, and a negative count is
 * folded back into the mantissa so the count stays at zero or above. Multiplication and division
 * work on mantissa and count directly. Addition, subtraction and the comparisons expand both sides
 * to integer digit strings through ToIntString and use BigInteger, so any fraction below one is
 * lost there.
 */
using System;
using UnityEngine;

public class NumberInfo
{
	//程序支持的最大数为 1.79769E+308.
	public double _number;
	/// <summary>
	/// Power of ten applied to _number; after the number and string constructors and after every
	/// operator it is zero or more.
	/// </summary>
	public int _zeroCount;
	
	
	public NumberInfo(double value){
		double value2;
		int zeroCount=Tools.GetZeroByNumber(value, out value2);
		_number=value2;
		_zeroCount=zeroCount;
        if (_number < 0) {
            _number = 0;
            _zeroCount = 0;
        }
        // Folds a negative count into the mantissa: for example, mantissa 5 with count -2 becomes
        // 0.05 with count 0.
        if (_zeroCount < 0) {
            double temp = Math.Pow(10, -_zeroCount);
            _number /= temp;
            _zeroCount = 0;
        }
	}
	public NumberInfo(string value)
	{
		double value2;
		int zeroCount = Tools.GetZeroByNumber(value, out value2);
		_number=value2;
		_zeroCount=zeroCount;
        if (_number < 0) {
            _number = 0;
            _zeroCount = 0;
        }
        if (_zeroCount < 0) {
            double temp = Math.Pow(10, -_zeroCount);
            _number /= temp;
            _zeroCount = 0;
        }
	}
	/// <summary>
	/// 拷贝构造函数
	/// </summary>
	/// <param name="n"></param>
	public NumberInfo(NumberInfo n)
	{
		_number=n._number;
		_zeroCount=n._zeroCount;
	}
	//构造函数
	public NumberInfo()
	{
		_number=0;
		_zeroCount=0;
	}
	
	
	//-----------------------------------运算符的重载--------------------------------
	public override string ToString()
	{
		string result=string.Empty;
		return result;
	}

    /// <summary>
    /// Writes the mantissa digits, then pads with zeros to _zeroCount+1 digits; for example 1.5
    /// with count 3 gives "1500". Digits past that length are dropped, and a value below one gives "0".
    /// </summary>
    public string ToIntString() {
        string result = string.Empty;
        if (_number >= 1) {
            string temp = _number.ToString();
            temp = temp.Replace(".", string.Empty);
            int temp2 = 0;
            for (int i = _zeroCount + 1; i > 0; i--) {
                if (temp2 >= temp.Length) {
                    result += "0";
                } else {
                    result += temp[temp2];
                }
                temp2++;
            }
        } else if (_number == 0) {
            result = "0";
        } else {
            result = "0";
        }

        return result;
    }

	public static NumberInfo operator *(NumberInfo bi1, NumberInfo bi2)
	{	
		NumberInfo jc3=new NumberInfo(); 
		double jc3_number;
		double temp=bi1._number*bi2._number;
		int zeroCountMor=Tools.GetZeroByNumber(temp, out jc3_number );
		// GetZeroByNumber splits the product into a new mantissa and an extra count, and that
		// extra count is added to the two input counts.
		int jc3_zeroCount=bi1._zeroCount+bi2._zeroCount+zeroCountMor;
		// A product below one is shifted up one digit at a time, lowering the count each time: 0.5
		// with count 4 becomes 5 with count 3.
		while (jc3_number > 0 && jc3_number < 1) { jc3_number *= 10; jc3_zeroCount--; }
		jc3._zeroCount=jc3_zeroCount;
		jc3._number=jc3_number;

        if (jc3._number < 0) {
            jc3._number = 0;
            jc3._zeroCount = 0;
        }
        if (jc3._zeroCount < 0) {
            double temp1 = Math.Pow(10, -jc3._zeroCount);
            jc3._number /= temp1;
            jc3._zeroCount = 0;
        }
		return jc3;
	}
	public static NumberInfo operator /(NumberInfo bi1, NumberInfo bi2)
	{
		NumberInfo jc3=new NumberInfo(); 
		double jc3Number=bi1._number/bi2._number;
		// Counts subtract: 2 with count 3 divided by 4 with count 1 gives 0.5 with count 2, which
		// the loop below turns into 5 with count 1, that is 50.
		int jc3zeroCount=bi1._zeroCount-bi2._zeroCount;
		while (jc3Number > 0 && jc3Number < 1) { jc3Number *= 10; jc3zeroCount--; }
		jc3._zeroCount=jc3zeroCount;
		jc3._number=jc3Number;
        if (jc3._number < 0) {
            jc3._number = 0;
            jc3._zeroCount = 0;
        }
        if (jc3._zeroCount < 0) {
            double temp = Math.Pow(10, -jc3._zeroCount);
            jc3._number /= temp;
            jc3._zeroCount = 0;
        }
		return jc3;
	}
	public static NumberInfo operator -(NumberInfo bi1, NumberInfo bi2)
	{
		// Both sides are truncated to whole numbers first, so 2.7 minus 0.9 is computed as 2 minus
		// 0 = 2. The difference is then parsed back through the string constructor.
		BigInteger result =new BigInteger( bi1.ToIntString(), 10)-new BigInteger( bi2.ToIntString(), 10);
        NumberInfo ni = new NumberInfo(result.ToString());
        if (ni._number < 0) {
            ni._number = 0;
            ni._zeroCount = 0;
        }
        if (ni._zeroCount < 0) {
            double temp = Math.Pow(10, -ni._zeroCount);
            ni._number /= temp;
            ni._zeroCount = 0;
        }
        return ni;
	}
	public static NumberInfo operator +(NumberInfo bi1, NumberInfo bi2)
	{
		BigInteger result =new BigInteger( bi1.ToIntString(), 10)+new BigInteger( bi2.ToIntString(), 10);
        NumberInfo ni = new NumberInfo(result.ToString());
        if (ni._number < 0) {
            ni._number = 0;
            ni._zeroCount = 0;
        }
        if (ni._zeroCount < 0) {
            double temp = Math.Pow(10, -ni._zeroCount);
            ni._number /= temp;
            ni._zeroCount = 0;
        }
		return ni;
	}
	
	/// <summary>
	/// Comparison uses the truncated integer digits, so values that differ only below one, such as
	/// 0.4 and 0.9, compare as equal under all four operators.
	/// </summary>
	public static bool operator >(NumberInfo bi1,NumberInfo bi2)
	{
        BigInteger bi1_2 = new BigInteger(bi1.ToIntString(), 10);
        BigInteger bi2_2 = new BigInteger(bi2.ToIntString(), 10);
        return bi1_2 > bi2_2;
	}
	public static bool operator <(NumberInfo bi1,NumberInfo bi2)
	{
        BigInteger bi1_2 = new BigInteger(bi1.ToIntString(), 10);
        BigInteger bi2_2 = new BigInteger(bi2.ToIntString(), 10);
        return bi1_2 < bi2_2;
	}
	
	public static bool operator >=(NumberInfo bi1,NumberInfo bi2)
	{
        BigInteger bi1_2 = new BigInteger(bi1.ToIntString(), 10);
        BigInteger bi2_2 = new BigInteger(bi2.ToIntString(), 10);
        return bi1_2 >= bi2_2;
	}
	public static bool operator <=(NumberInfo bi1,NumberInfo bi2)
	{
        BigInteger bi1_2 = new BigInteger(bi1.ToIntString(), 10);
        BigInteger bi2_2 = new BigInteger(bi2.ToIntString(), 10);
        return bi1_2 <= bi2_2;
	}
	
	/// <summary>
	/// Returns true when the mantissa is zero or negative and the count is zero or less. For values
	/// produced by the number and string constructors or the operators, which clamp negatives, that
	/// means a value of zero.
	/// </summary>
	public bool IsMinus()
	{
		if(_number <= 0 && _zeroCount<= 0) {
			return true;
		} else{
			return false;
		}
	}
	
	public void ClearSelf()
	{
		_number=0;
		_zeroCount=0;
	}
}

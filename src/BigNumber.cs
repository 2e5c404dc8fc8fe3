using System.Collections.Generic;
using System.Text;

/// <summary>
/// A signed decimal number kept as chunks of OneCount digits: IntPart from the highest chunk down,
/// DecimalPart from the point on. The arithmetic is in MathTools.
/// </summary>
public class BigNumber
{
	public const int OneCount = 4;
	public const int Max = 10000;

	public static BigNumber Zero {
		get { return new BigNumber ("0"); }
	}

	public List<int> IntPart { get; private set; }
	public List<int> DecimalPart { get; private set; }
	public bool IsPlus { get; private set; }

	/// <summary>
	/// Reads text such as "123", "-0.25" or "100.0".
	/// </summary>
	public BigNumber (string text)
	{
		IntPart = new List<int> ();
		DecimalPart = new List<int> ();
		IsPlus = MathTools.GetBigNumber (text, IntPart, DecimalPart);
	}

	public BigNumber (List<int> intPart, List<int> decimalPart, bool isPlus)
	{
		IntPart = intPart;
		DecimalPart = decimalPart;
		IsPlus = isPlus;
	}

	public BigNumber AbsoluteNumber {
		get { return new BigNumber (new List<int> (IntPart), new List<int> (DecimalPart), true); }
	}

	public BigNumber ReverseNumber {
		get { return new BigNumber (new List<int> (IntPart), new List<int> (DecimalPart), !IsPlus); }
	}

	/// <summary>
	/// -1, 0 or 1 as this is smaller than, equal to or larger than other.
	/// </summary>
	public int CompareTo (BigNumber other)
	{
		if (IsPlus != other.IsPlus) {
			return IsPlus ? 1 : -1;
		}
		int abs = MathTools.ComparePlus (this, other);
		return IsPlus ? abs : -abs;
	}

	public static BigNumber operator + (BigNumber one, BigNumber two)
	{
		return MathTools.Add (one, two);
	}

	public static BigNumber operator * (BigNumber one, BigNumber two)
	{
		return MathTools.Multiply (one, two);
	}

	public static BigNumber operator / (BigNumber one, BigNumber two)
	{
		return MathTools.Division (one, two);
	}

	/// <summary>
	/// The integer part as plain digits, with "-" when negative: "-12.5" gives "-12".
	/// </summary>
	public string ToIntString ()
	{
		StringBuilder sb = new StringBuilder ();
		List<int> intPart = new List<int> (IntPart);
		MathTools.RemoveStartZero (intPart);
		for (int i = 0; i < intPart.Count; i++) {
			sb.Append (i == 0 ? intPart [i].ToString () : intPart [i].ToString ().PadLeft (OneCount, '0'));
		}
		if (sb.Length == 0) {
			sb.Append ('0');
		}
		if (!IsPlus && sb.ToString () != "0") {
			sb.Insert (0, '-');
		}
		return sb.ToString ();
	}

	/// <summary>
	/// Plain decimal text with every decimal chunk written out, e.g. "0.5000".
	/// </summary>
	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder (ToIntString ());
		if (DecimalPart.Count > 0) {
			if (!IsPlus && sb.ToString () == "0") {
				sb.Insert (0, '-');
			}
			sb.Append ('.');
			for (int i = 0; i < DecimalPart.Count; i++) {
				sb.Append (DecimalPart [i].ToString ().PadLeft (OneCount, '0'));
			}
		}
		return sb.ToString ();
	}

	private static readonly string[] units = { "", "k", "m", "b", "t" };

	/// <summary>
	/// Short display form from the integer part, in the glyphs the number fonts have (digits, ".",
	/// k, m, b, t, e): below 1000 the digits, then three digits with k/m/b/t ("1.23k", "45.6m"),
	/// past t the exponent ("1.23e15").
	/// </summary>
	public string ToHeString ()
	{
		string digits = ToIntString ();
		string sign = digits.StartsWith ("-") ? "-" : "";
		digits = digits.TrimStart ('-');
		if (digits.Length <= 3) {
			return sign + digits;
		}
		int group = (digits.Length - 1) / 3;
		int head = group < units.Length ? digits.Length - group * 3 : 1;
		string unit = group < units.Length ? units [group] : "e" + (digits.Length - 1);
		return sign + digits.Substring (0, head) + (head < 3 ? "." + digits.Substring (head, 3 - head) : "") + unit;
	}
}

// Stands in for the Chew Keong TAN "BigInteger" class (a nullable reference type); arithmetic is System.Numerics.BigInteger's.
using System.Globalization;
using N = System.Numerics.BigInteger;

public class BigInteger
{
	private readonly N value;

	public BigInteger() { }

	public BigInteger(long value) { this.value = value; }

	public BigInteger(BigInteger bi) { value = bi.value; }

	public BigInteger(string value, int radix)
	{
		// Other radixes throw here, whereas the Chew Keong TAN class parses them too.
		if (radix != 10) throw new System.ArgumentException("only radix 10 is supported", nameof(radix));
		this.value = N.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
	}

	private BigInteger(N value) { this.value = value; }

	public static implicit operator BigInteger(long value) => new BigInteger(value);

	/// <summary>
	/// Results have no size limit here, whereas the Chew Keong TAN class throws when one outgrows
	/// its fixed length.
	/// </summary>
	public static BigInteger operator +(BigInteger a, BigInteger b) => new BigInteger(a.value + b.value);
	public static BigInteger operator -(BigInteger a, BigInteger b) => new BigInteger(a.value - b.value);
	public static BigInteger operator *(BigInteger a, BigInteger b) => new BigInteger(a.value * b.value);
	public static BigInteger operator /(BigInteger a, BigInteger b) => new BigInteger(a.value / b.value);

	public static bool operator <(BigInteger a, BigInteger b) => a.value < b.value;
	public static bool operator >(BigInteger a, BigInteger b) => a.value > b.value;
	public static bool operator <=(BigInteger a, BigInteger b) => a.value <= b.value;
	public static bool operator >=(BigInteger a, BigInteger b) => a.value >= b.value;

	public static bool operator ==(BigInteger a, BigInteger b)
	{
		if (ReferenceEquals(a, b)) return true;
		if (a is null || b is null) return false;
		return a.value == b.value;
	}

	public static bool operator !=(BigInteger a, BigInteger b) => !(a == b);

	public override bool Equals(object o) => o is BigInteger b && value == b.value;

	public override int GetHashCode() => value.GetHashCode();

	public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
}

/*
 * Does signed decimal arithmetic of any size on BigNumber values, each stored as lists of digit
 * groups, most significant group first, with separate integer and fractional lists. GetBigNumber
 * splits text into those lists after VaildateNumber has logged any format problems. Add, Minus,
 * Multiply and Division choose a path by the two signs and pass non-negative magnitudes to private
 * helpers. Those helpers carry and borrow between groups using BigNumber.Max as the base.
 * RemoveStartZero and CompareList are shared for trimming and ordering, and several helpers trim
 * the caller's lists in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
/// <summary>
/// Holds only static helpers; the constructor does nothing.
/// </summary>
public class MathTools {
	public MathTools() {
	}
	/// <summary>
	/// 通过字符串获取大数
	/// </summary> 
	public static bool GetBigNumber(string text,List<int> intPart,List<int> decimalPart) {
		// Both output lists are cleared first, so afterwards they hold only this parse's groups.
		intPart.Clear();
		decimalPart.Clear();
		text = text.Trim();
		// The validation result is not checked, so parsing goes on after it returns; malformed
		// groups can then make Convert.ToInt32 throw.
		VaildateNumber(text);
		
		bool isPlus = true;
		int position = 0;
		
		// If the trimmed text is empty, text[0] throws.
		if (text[0] == '-') {
			isPlus = false;
			position = 1;
		} else if (text[0] == '+') {
			position = 1;
			isPlus = true;
		}
		
		int pointPosition = text.IndexOf('.');
		
		// The sign character is cut off and the point is found again in the shorter string, so
		// from here on position is 0 and all offsets are relative to the digits.
		if (position == 1) {
			text = text.Substring (1, text.Length - 1);
			pointPosition = text.IndexOf('.');
			position = 0;
		}
		
		
		if (pointPosition != (-1)) {
			
			int i = 0;
			// Integer digits are grouped so that the leading group takes the leftover digits: with
			// a group width of 4, "123456" gives a first group of 12 and then 3456.
			if (((pointPosition - position) % BigNumber.OneCount) != 0) {
				intPart.Add (Convert.ToInt32 (text.Substring (position, (pointPosition - position) % BigNumber.OneCount)));
			}
			
			for (; i < (pointPosition - position) / BigNumber.OneCount; i++) {
				intPart.Add (Convert.ToInt32 (text.Substring (position + i * BigNumber.OneCount + (pointPosition - position) % BigNumber.OneCount, BigNumber.OneCount)));
			}
			
			// Fractional digits are grouped from the left, and a short last group is right-padded
			// with zeros to keep its place value: with width 4, ".12345" gives 1234 and then 5000.
			i = pointPosition + 1;
			for (; i < text.Length; ) {
				if (text.Length - i >= BigNumber.OneCount) {
					decimalPart.Add (Convert.ToInt32 (text.Substring (i, BigNumber.OneCount)));
				} else {
					decimalPart.Add (Convert.ToInt32 (text.Substring (i, (text.Length - i) % BigNumber.OneCount).PadRight(BigNumber.OneCount, '0')));
				}
				i += BigNumber.OneCount;
			}
		} else {
			
			// With no point, the integer digits are grouped in the same way, the leading group
			// taking the remainder.
			if (((text.Length - position) % BigNumber.OneCount) != 0) {
				string s1 = text.Substring (position, (text.Length - position) % BigNumber.OneCount);
				intPart.Add (Convert.ToInt32 (s1));
			}
			for (int i = 0; i < (text.Length - position) / BigNumber.OneCount; i++) {
				string s = text.Substring (position + i * BigNumber.OneCount + (text.Length - position) % BigNumber.OneCount, BigNumber.OneCount);
				
				intPart.Add (Convert.ToInt32 (s));
			}
		
		}
		// A text such as ".5" produces no integer groups, so the empty integer part becomes a
		// single 0 group.
		RemoveStartZero (intPart);
		if(intPart.Count==0)
			intPart.Add(0);
		// The sign is returned separately; "-0" still returns false.
		return isPlus;
	}
	
	/// <summary>
	/// Each broken rule is logged: only digits, '.', '+' and '-'; at least one digit; a sign only
	/// at index 0; at most one point, not first or last; no sign right before the point. Nothing is
	/// returned.
	/// </summary>
	public static void VaildateNumber(string text) {
		Match match1 = Regex.Match(text,"[^\\d\\.\\+-]");
		if(match1.Success) {
			DebugEx.LogError("含有非法字符");
		}
		
		match1 = Regex.Match(text,"\\d");
		if (!match1.Success) {
			DebugEx.LogError("至少含有一个数字");
		}
		// Searching right to left finds the last sign, so a later sign such as in "-1-2" is caught
		// even though the text starts with one.
		match1 = Regex.Match(text, "[\\+-]" ,RegexOptions.RightToLeft);
		if(match1.Success&&match1.Index!=0) {
			DebugEx.LogError("正负号只能在开头");
		}
		
		
		MatchCollection matchs = Regex.Matches(text, "[\\.]");
		if (matchs.Count > 1) {
			DebugEx.LogError("不能有一个以上的小数点");
		} else if (matchs.Count == 1) {
			if (matchs [0].Index == 0 || matchs[0].Index == text.Length - 1) {
				DebugEx.LogError("小数点不能再开头或者结尾");
			}
		}
		
		match1 = Regex.Match(text, "[\\+-]\\.");
		if (match1.Success) {
			DebugEx.LogError("正负号后不能直接是小数点");
		}
	}
	
	/// <summary>
	/// 0->一样，1->one大，-1，two大
	/// </summary>
	public static int ComparePlus(BigNumber one,BigNumber two)
	{
		// Compares magnitudes only and ignores signs; leading zero groups are removed from both
		// IntPart lists in place so that group count reflects size.
		RemoveStartZero(one.IntPart);
		RemoveStartZero(two.IntPart);
		
		int decimalMin = one.DecimalPart.Count<two.DecimalPart.Count?one.DecimalPart.Count:two.DecimalPart.Count;
		
		if(one.IntPart.Count>two.IntPart.Count)
		{
			return 1;
		}
		else if(one.IntPart.Count<two.IntPart.Count)
		{
			return -1;
		}
		else
		{
			for(int i=0;i<one.IntPart.Count;i++)
			{
				if(one.IntPart[i]>two.IntPart[i])
				{
					return 1;
				}
				else if(one.IntPart[i]<two.IntPart[i])
				{
					return -1;	
				}
			}
			
			// With equal integer parts, an empty fractional list ranks below a non-empty one
			// whatever that list's values are.
			if(one.DecimalPart.Count==0&&two.DecimalPart.Count!=0)
			{
				return -1;
			}
			else if(one.DecimalPart.Count!=0&&two.DecimalPart.Count==0)
			{
				return 1;
			}
			else if(one.DecimalPart.Count==0&&two.DecimalPart.Count==0)
			{
				return 0;
			}
			
			for(int i=0;i<decimalMin;i++)
			{
				if(one.DecimalPart[i]>two.DecimalPart[i])
				{
					return 1;
				}
				else if(one.DecimalPart[i]<two.DecimalPart[i])
				{
					return -1;	
				}
			}
			
			// When the shared groups match, the longer fractional list ranks higher, because
			// trailing zero groups are not trimmed: [5000] against [5000, 0] gives -1.
			if(one.DecimalPart.Count>two.DecimalPart.Count)
			{
				return 1;
			}
			else if(one.DecimalPart.Count<two.DecimalPart.Count)
			{
				return -1;
			}
			
			
			return 0;
		}
	}
	
	/// <summary>
	/// Removes leading zero groups in place but keeps a lone 0: [0,0,12] becomes [12], [0,0]
	/// becomes [0], and an empty list stays empty.
	/// </summary>
	public static void RemoveStartZero(List<int> one)
	{
		while(true)
		{
			if (one.Count == 0)
				return;
			if (one[0] == 0 && one.Count != 1)
			{
				one.RemoveAt(0);
			}
			else
				return;
			
		}
	}

	#region Add
	/// <summary>
	/// Both positive adds the magnitudes; positive plus negative subtracts the magnitudes; negative
	/// plus positive swaps the operands to reuse that case; two negatives add the magnitudes and
	/// negate.
	/// </summary>
	public static BigNumber Add(BigNumber one,BigNumber two)
	{
		
		BigNumber oneAbs = one.AbsoluteNumber;
		BigNumber twoAbs = two.AbsoluteNumber;
		
		if(one.IsPlus&&two.IsPlus)
		{
			return PlusAdd(one,two);
		}
		else if(one.IsPlus&&!two.IsPlus)
		{
			return Minus(oneAbs,twoAbs);
		}
		else if(!one.IsPlus&&two.IsPlus)
		{
			return Add(two,one);
		}
		else if(!one.IsPlus&&!two.IsPlus)
		{
			BigNumber temp = PlusAdd(one.AbsoluteNumber,two.AbsoluteNumber);
			return new BigNumber(temp.IntPart,temp.DecimalPart,false);
		}
		
		// The four sign cases cover every combination, so this fallback is not reached.
		DebugEx.LogError("Add Error!");
		return null;
	}
	#endregion

	
	#region Minus
	public static BigNumber Minus(BigNumber one,BigNumber two)
	{
		BigNumber oneAbs = one.AbsoluteNumber;
		BigNumber twoAbs = two.AbsoluteNumber;
		
		
		// PlusMinus is always called with the larger magnitude first, and the result is negated
		// when the second operand is larger.
		if(one.IsPlus&&two.IsPlus)
		{
			if(oneAbs.CompareTo(twoAbs)==1)
			{
				return PlusMinus(one,two);
			}
			else if(oneAbs.CompareTo(twoAbs)==-1)
			{
				return PlusMinus(two,one).ReverseNumber;
			}
			else
			{
				return BigNumber.Zero;
			}
		}
		else if(one.IsPlus&&!two.IsPlus)
		{
			// a - (-b) is a + b.
			return PlusAdd(oneAbs,twoAbs);
		}
		else if(!one.IsPlus&&two.IsPlus)
		{
			// -a - b is -(a + b).
			return PlusAdd(oneAbs,twoAbs).ReverseNumber;
		}
		else if(!one.IsPlus&&!two.IsPlus)
		{
			// -a - (-b) is -a + b, handed to Add with b's magnitude.
			return Add(one,twoAbs);
		}
		
		DebugEx.LogError("Minus Error!");
		return null;
	}
	#endregion

	
	/// <summary>
	/// 乘法 注意小数部分位数
	/// </summary>
	#region Multiply
	public static BigNumber Multiply(BigNumber one,BigNumber two)
	{
		// Joining integer and fractional groups turns each operand into an integer scaled by its
		// fractional group count, so the product's last pointCount groups are its fraction. With
		// base 10000, 1.5 ([1],[5000]) times [2] gives [3,0]: integer [3], fraction [0].
		List<int> score = new List<int>();
		List<int> multiplier = new List<int>();
				
		score.AddRange(one.IntPart);
		score.AddRange(one.DecimalPart);
		multiplier.AddRange(two.IntPart);
		multiplier.AddRange(two.DecimalPart);
		
		List<int> temp = Multiply(score,multiplier);
		
		int pointCount = one.DecimalPart.Count+two.DecimalPart.Count;
		List<int> tempIntPart = temp.GetRange(0, temp.Count-pointCount);
		List<int> tempDecimalPart = temp.GetRange(temp.Count-pointCount, pointCount);

		// The result is positive when both signs agree.
		return new BigNumber(tempIntPart,tempDecimalPart,!(one.IsPlus ^ two.IsPlus));
	}

	#endregion
	
	/// <summary>
	/// 除法 默认2位小数精度
	/// </summary>
	#region Division
	public static BigNumber Division(BigNumber one,BigNumber two)
	{
		// A null operand returns zero instead of throwing.
		if(one==null||two==null)
		{
			return new BigNumber("0.0");
		}
		// Precision counts fractional groups, not digits: the longer of the two fractional
		// lengths, at least 2.
		int precision = (one.DecimalPart.Count>two.DecimalPart.Count)?one.DecimalPart.Count:two.DecimalPart.Count;
		if(precision<2)
			precision=2;
		return Division(one,two,precision);
	}
	#endregion
	
	
	/// <summary>
	/// Add用到的静态函数方法
	/// </summary>
	#region Add
	/// <summary>
	/// 返回都是正数大数的大数相加
	/// </summary> 
	private static BigNumber PlusAdd(BigNumber one,BigNumber two)
	{
		// Fractions are added first, longer list first, so a carry out of the first fractional
		// group can be passed to the integer addition.
		List<int> intPart = new List<int>();
		List<int> decimalPart = new List<int>();
		int intAdd = 0;
		if(one.DecimalPart.Count>=two.DecimalPart.Count)
		{
			decimalPart = DecimalAdd(one.DecimalPart,two.DecimalPart,ref intAdd);
		}
		else
		{
			decimalPart = DecimalAdd(two.DecimalPart,one.DecimalPart,ref intAdd);
		}
		
		intPart = IntAdd(one.IntPart,two.IntPart,intAdd);
		return new BigNumber(intPart,decimalPart,true);
	}

	/// <summary>
	/// Copies the longer list and adds the shorter one aligned from the left, since equal indexes
	/// share a place value. It works from the rightmost shared group so carries move left, and a
	/// carry out of group 0 comes back through intAdd.
	/// </summary>
	private static List<int> DecimalAdd(List<int> one,List<int> two,ref int intAdd)
	{
		List<int> temp = new List<int>();
		
		int itemp = 0;
		for(int i=0;i<one.Count;i++)
		{
			temp.Add(one[i]);
		}
		
		for(int i=two.Count-1;i>=0;i--)
		{
			itemp = temp[i]+two[i];
			temp[i]=itemp%BigNumber.Max;
			if(itemp>BigNumber.Max-1)
			{
				if(i!=0)
				{
					// The increased neighbour is normalised on the next pass, where the modulo is
					// applied to it.
					temp[i-1]+=1;
				}
				else
				{
					intAdd=1;
				}
			}
		}
		
		
		return temp;
	}
	
	private static List<int> IntAdd(List<int> one,List<int> two,int intAdd)
	{
		// Both inputs are trimmed in place, and the longer list goes first so the helper can align
		// the lists from the right.
		RemoveStartZero(one);
		RemoveStartZero(two);
		if(one.Count>=two.Count)
		{	
			return IntAddBigAddSmall(one,two,intAdd);
		}
		else
		{
			return IntAddBigAddSmall(two,one,intAdd);
		}
	}
	/// <summary>
	/// Copies the longer list, adds the fraction carry to its last group, then adds the shorter
	/// list right-aligned with carries moving left. A carry out of the first group inserts a new
	/// leading 1: base 10000, [9999] + [1] gives [1, 0].
	/// </summary>
	private static List<int> IntAddBigAddSmall(List<int> one, List<int> two, int intAdd)
	{
		
		List<int> itemp = new List<int>();
		int temp =0;
		for(int i=0;i<one.Count;i++)
		{
			itemp.Add(one[i]);
		}
		itemp[itemp.Count-1]+=intAdd;
		
		for(int i=0;i<itemp.Count;i++)
		{
			if(i>two.Count-1)
			{
				temp = itemp[itemp.Count-1-i];
			}
			else
			{
				temp = itemp[itemp.Count-1-i]+two[two.Count-1-i];
			}
			itemp[itemp.Count-1-i]=temp%BigNumber.Max;
			if(temp>BigNumber.Max-1)
			{
				if(i!=itemp.Count-1)
				{
					itemp[itemp.Count-2-i]+=1;
				}
				else
				{
					itemp.Insert(0,1);
				}
			}
		}
		
		return itemp;
	}
	#endregion
	
	
	/// <summary>
	/// Minus用到的静态函数方法
	/// </summary>
	#region Minus
	/// <summary>
	/// 返回都是正数大数的大数相减
	/// </summary>
	private static BigNumber PlusMinus(BigNumber one,BigNumber two)
	{
		// The first operand must not be smaller than the second; a borrow from the fraction is
		// passed into the integer subtraction.
		int intMinus = 0;
		List<int> decimalPart = new List<int>();
		List<int> intPart = new List<int>();
		decimalPart = DecimalMinus(one.DecimalPart,two.DecimalPart,ref intMinus);
		
		
		intPart = IntMinus(one.IntPart,two.IntPart,intMinus);
		return new BigNumber(intPart,decimalPart,true);
	}
	
	/// <summary>
	/// Copies the first list and pads it with zero groups to the second's length. It then subtracts
	/// right to left, adding Max to a negative group and borrowing from the left neighbour; a
	/// borrow out of group 0 comes back through intMinus.
	/// </summary>
	private static List<int> DecimalMinus(List<int> one,List<int> two,ref int intMinus)
	{
		int temp = 0;
		List<int> other = new List<int>();
		
		for(int i=0;i<one.Count;i++)
		{
			other.Add(one[i]);
		}
		if(other.Count<two.Count)
		{
			for(int i=0;i<two.Count-one.Count;i++)
			{
					other.Add(0);
			}
		}
		
		
		for(int i=two.Count-1;i>=0;i--)
		{
			temp = other[i]-two[i];
			if(temp<0)
			{
				other[i]=temp+BigNumber.Max;
				if(i==0)
				{
					intMinus=1;
				}
				else
				{
					// A neighbour pushed to -1 here is fixed when the loop reaches it.
					other[i-1]-=1;
					
				}
			}
			else
			{				
					other[i]=temp;
			}
		}
		
		return other;
	}
	
	internal static List<int> IntMinus(List<int> one,List<int> two)
	{
		return IntMinus(one,two,0);
	}	
	/// <summary>
	/// Trims both lists in place, takes the borrow Minus from the last group, then subtracts
	/// right-aligned. The loop goes past two's length while a group is negative: base 10000, [1,0]
	/// - [1] gives [0,9999]. Leading zeros are kept in the result.
	/// </summary>
	internal static List<int> IntMinus(List<int> one,List<int> two,int Minus)
	{
		
		RemoveStartZero(one);
		RemoveStartZero(two);
        
		List<int> temp = new List<int>();
		int itemp;
		
		if(one.Count==0)
		{
			List<int> result = new List<int>();
			result.Add(0);
			return result;
		}
		for(int i=0;i<one.Count;i++)
		{
			temp.Add(one[i]);
		}
		temp[temp.Count-1]-=Minus;
		
		for(int i=0;i<two.Count||(i<temp.Count&&temp[temp.Count-1-i]<0);i++)
		{
			itemp = temp[temp.Count-1-i]-(i<two.Count?two[two.Count-1-i]:0);
			if(itemp<0)
			{
				temp[temp.Count-1-i]=itemp+BigNumber.Max;
				temp[temp.Count-2-i]-=1;
			}
			else
			{
				temp[temp.Count-1-i]=itemp;
			}
		}
		
		return temp;
	}
	#endregion

	
	/// <summary>
	/// Multiply用到的静态函数方法
	/// </summary>
	#region Multiply
	/// <summary>
	/// 返回都是整数不能带小数的大数相乘
	/// </summary>
	/// 
	internal static List<int> Multiply(List<int> one,List<int> two)
	{
		// Long multiplication built least significant first, where index j+i is the place of the
		// two groups counted from the right; the list is reversed at the end to put the most
		// significant group first.
		List<int> number = new List<int>();
		int itemp=0,jinwei=0;
		
		for(int i=0;i<two.Count;i++)
		{
			for(int j=0;j<one.Count;j++)
			{
				itemp = one[one.Count-1-j]*two[two.Count-1-i]+jinwei;
				jinwei = itemp / BigNumber.Max;
				// A place is appended the first time it is reached; after that, partial products
				// are added to it and any overflow is carried.
				if(number.Count==j+i)
				{
					number.Add(itemp%BigNumber.Max);
				}
				else
				{
					number[j+i]+=itemp%BigNumber.Max;
					if(number[j+i]>BigNumber.Max-1)
					{
						number[j+i]=number[j+i]%BigNumber.Max;
						jinwei+=1;
					}
				}
				// After the last group of one, a leftover carry becomes the next higher place and
				// is reset for the next row.
				if(j==one.Count-1)
				{
					if(jinwei!=0)
					{
						number.Add(jinwei);
						jinwei=0;
					}
					
				}
			}
		}
		
		number.Reverse();
		return number;
	}
	
	internal static List<int> Multiply(int one,int two)
	{
		List<int> oneList = new List<int>();
		oneList.Add(one);		
		
		List<int> twoList = new List<int>();
		twoList.Add(two);
		
		return Multiply(oneList,twoList);
	}
	#endregion
	
	
	/// <summary>
	/// 除法 默认2位小数精度
	/// </summary>
	#region Division
	internal static BigNumber Division(BigNumber one,BigNumber two,int precision)
	{
		// Long division in group units. Both operands are scaled by the divisor's fractional group
		// count: the divisor's groups become one integer, and that many dividend fraction groups
		// move onto the dividend's integer list, using zeros once the fraction runs out.
		List<int> bizi = new List<int>();
		List<int> decimalPart = new List<int>();
		
		bizi.AddRange(one.IntPart);
		decimalPart.AddRange(one.DecimalPart);
		
		List<int> fenmu = new List<int>();
		fenmu.AddRange(two.IntPart);
		fenmu.AddRange(two.DecimalPart);
		RemoveStartZero(fenmu);
		// A zero divisor returns zero instead of throwing.
		if(fenmu.Count==1&&fenmu[0]==0)
		{
			return new BigNumber("0.0");
		}
				
		int pointCount = two.DecimalPart.Count;
		
		for(int i=0;i<pointCount;i++)
		{
			if(decimalPart.Count!=0)
			{
				bizi.Add(decimalPart[0]);
				decimalPart.RemoveAt(0);
			}
			else
			{
				bizi.Add(0);
			}
		}
		
		List<int> reIntPart = new List<int>();
		List<int> reDecimalPart = new List<int>();
		int pointer;
		
		// The first partial remainder takes as many leading dividend groups as the divisor has, or
		// every group if the dividend is shorter.
		if(fenmu.Count<bizi.Count)
			pointer = fenmu.Count-1;
		else
			pointer = bizi.Count-1;
		
		List<int> leftRemainder = bizi.GetRange(0,pointer+1);
						
		// Each pass finds one quotient group, subtracts divisor times that group, and brings down
		// the next dividend group, so the integer quotient may start with zero groups.
		while(true)
		{
            reIntPart.Add(Division(leftRemainder, fenmu));
 
            leftRemainder = IntMinus(leftRemainder, Multiply(fenmu, new List<int> {
				reIntPart [reIntPart.Count - 1]
			}), 0);
			
			pointer++;
			if(pointer>=bizi.Count)
			{
				break;
			}
			else
			{
				leftRemainder.Add(bizi[pointer]);
			}
		}
		
		pointer =0;
		
		// Fractional quotient groups continue from the last remainder, bringing down the remaining
		// dividend fraction groups and then zeros until there are precision groups.
		while(true)
		{
			if(reDecimalPart.Count>=precision)
				break;
			if (pointer >= decimalPart.Count) {
				leftRemainder.Add (0);	
			} else {
				leftRemainder.Add (decimalPart [pointer]);
			}
			int tempResult = Division (leftRemainder, fenmu);
			
			reDecimalPart.Add (tempResult);

            leftRemainder = IntMinus(leftRemainder, Multiply(fenmu, new List<int> {
				tempResult
			}), 0);
			pointer++;
		}
		return new BigNumber(reIntPart,reDecimalPart,!(one.IsPlus ^ two.IsPlus));
	}
	
	/// <summary>
	/// Finds the largest single group q with two×q ≤ one by binary search over 0 to Max-1, after
	/// trimming both lists in place. It returns 0 early when the divisor is longer or larger than
	/// the remainder, and Max-1 when even that multiple fits.
	/// </summary>
	private static int Division(List<int> one,List<int> two)
	{
		RemoveStartZero(one);
		RemoveStartZero(two);
		if(two.Count>one.Count)
		{
			return 0;
		}
		
		int max = BigNumber.Max/2;
		int min = 0;
		int maxin = BigNumber.Max-1;
		
		if(CompareList(Multiply(two,new List<int>{1}),one)==1)
			return 0;
		
		if(CompareList(Multiply(two,new List<int>{BigNumber.Max-1}),one)!=1)
			return BigNumber.Max-1;


		// min always gives a product below one and maxin always one above it, so adjacent bounds
		// make min the answer; an exact product returns max.
		while(true)
		{
			int result = CompareList(Multiply(two,new List<int>{max}),one);
			
			if(result==-1)
			{
				min = max;
				max = (min+maxin)/2;
			}
			else if(result==1)
			{
				maxin = max;
				max = (min+maxin)/2;
			}
			else
			{
				return max;
			}
			
			if(min+1 ==maxin)
			{
				return min;
			}
		}
	}
	#endregion
	
	
	/// <summary>
	/// 0->一样，1->one大，-1，two大
	/// </summary>
	internal static int CompareList(List<int> one,List<int> two)
	{
		// Trims both lists in place; then more groups ranks higher, and otherwise the first group
		// that differs, from the left, decides.
		RemoveStartZero(one);
		RemoveStartZero(two);
		
		if(one.Count>two.Count)
		{
			return 1;
		}
		else if(one.Count<two.Count)
		{
			return -1;
		}
		else
		{
			for(int i=0;i<one.Count;i++)
			{
				if(one[i]>two[i])
				{
					return 1;
				}
				else if(one[i]<two[i])
				{
					return -1;
				}
			}
			return 0;
		}
		
	}

}

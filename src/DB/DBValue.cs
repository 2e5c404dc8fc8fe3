/*
 * Typed wrappers that each hold one column value. The DBValue base reports empty text, E_None and
 * null. Each subclass stores a single typed Value, reports its own DBColumn_Type_Enum tag, formats
 * itself for display, and moves the value in and out as a boxed object through SetValue and
 * GetValue. Callers can therefore hold any column as a DBValue and use GetColumnType to tell which
 * concrete kind it is.
 */
using UnityEngine;

namespace DB
{
	/// <summary>
	/// Base for every column value; its defaults describe a column with no type and no value.
	/// </summary>
	public class DBValue
	{
		public DBValue ()
		{

		}

		public override string ToString ()
		{
			return string.Empty;
		}

		public virtual DBColumn_Type_Enum GetColumnType ()
		{
			return DBColumn_Type_Enum.E_None;
		}

		/// <summary>
		/// The base ignores the argument, so a plain DBValue never stores anything.
		/// </summary>
		public virtual void SetValue (object obj)
		{

		}

		public virtual object GetValue ()
		{
			return null;
		}
	}

	public class DBFloat : DBValue
	{
		public DBFloat ()
		{

		}

		public float Value {
			get;
			set;
		}

		public override string ToString ()
		{
			return string.Format ("[DBFloat: Value={0}]", Value);
		}

		public override DBColumn_Type_Enum GetColumnType ()
		{
			return DBColumn_Type_Enum.E_Float;
		}

		/// <summary>
		/// This is an unboxing cast, so obj must be a boxed float exactly. A boxed double or int
		/// throws InvalidCastException, and null throws NullReferenceException.
		/// </summary>
		public override void SetValue (object obj)
		{
			Value = (float)obj;
		}

		public override object GetValue ()
		{
			return Value;
		}
	}

	public class DBInt : DBValue
	{
		public DBInt ()
		{

		}

		public int Value {
			get;
			set;
		}

		public override string ToString ()
		{
			return string.Format ("[DBInt: Value={0}]", Value);
		}

		public override DBColumn_Type_Enum GetColumnType ()
		{
			return DBColumn_Type_Enum.E_Int;
		}

		public override void SetValue (object obj)
		{
			// Needs a boxed int exactly; a boxed long or float throws InvalidCastException and
			// null throws.
			Value = (int)obj;
		}

		public override object GetValue ()
		{
			return Value;
		}
	}

	public class DBDouble : DBValue
	{
		public DBDouble ()
		{

		}

		public double Value {
			get;
			set;
		}

		public override string ToString ()
		{
			return string.Format ("[DBDouble: Value={0}]", Value);
		}

		public override DBColumn_Type_Enum GetColumnType ()
		{
			return DBColumn_Type_Enum.E_Double;
		}

		public override void SetValue (object obj)
		{
			// Needs a boxed double exactly; a boxed float or int throws InvalidCastException and
			// null throws.
			Value = (double)obj;
		}

		public override object GetValue ()
		{
			return Value;
		}
	}

	public class DBString : DBValue
	{
		public DBString ()
		{

		}

		public string Value {
			get;
			set;
		}

		public override string ToString ()
		{
			return string.Format ("[DBString: Value={0}]", Value);
		}

		public override DBColumn_Type_Enum GetColumnType ()
		{
			return DBColumn_Type_Enum.E_String;
		}

		public override void SetValue (object obj)
		{
			// A reference cast: null is accepted and stored as null, and any non-string object
			// throws InvalidCastException.
			Value = (string)obj;
		}

		public override object GetValue ()
		{
			return Value;
		}
	}

	public class DBVector3 : DBValue
	{
		public DBVector3 ()
		{
		}

		public Vector3 Value {
			get;
			set;
		}

		public override string ToString ()
		{
			// Prints the three components separately rather than through Vector3's own formatting.
			return string.Format ("[DBVector3: ValueX={0},ValueY={1},ValueZ={2}]", Value.x, Value.y, Value.z);
		}

		public override DBColumn_Type_Enum GetColumnType ()
		{
			return DBColumn_Type_Enum.E_Vector3;
		}

		public override void SetValue (object obj)
		{
			// Needs a boxed Vector3; any other type throws InvalidCastException.
			Value = (Vector3)obj;
		}

		public override object GetValue ()
		{
			return Value;
		}

	}

	public class DBBool : DBValue
	{
		public DBBool ()
		{
		}

		public bool Value {
			get;
			set;
		}

		public override string ToString ()
		{
			// Always prints True or False.
			return string.Format ("[DBBool: Value={0}]", Value?"True":"False");
		}

		public override DBColumn_Type_Enum GetColumnType ()
		{
			return DBColumn_Type_Enum.E_Bool;
		}

		public override void SetValue (object obj)
		{
			// Needs a boxed bool; an int such as 1 throws InvalidCastException instead of becoming
			// true.
			Value = (bool)obj;
		}

		public override object GetValue ()
		{
			return Value;
		}
	}

	public class DBVector2 : DBValue
	{
		public DBVector2 ()
		{
		}

		public Vector2 Value {
			get;
			set;
		}

		public override string ToString ()
		{
			return string.Format ("[DBVector2: ValueX={0},ValueY={1}]", Value.x, Value.y);
		}

		public override DBColumn_Type_Enum GetColumnType ()
		{
			return DBColumn_Type_Enum.E_Vector2;
		}

		public override void SetValue (object obj)
		{
			// Needs a boxed Vector2; a Vector3 throws InvalidCastException.
			Value = (Vector2)obj;
		}

		public override object GetValue ()
		{
			return Value;
		}
	}

	public class DBBigInteger : DBValue
	{
		public DBBigInteger ()
		{
		}

		public BigInteger Value {
			get;
			set;
		}

		public override string ToString ()
		{
			return string.Format ("[DBBigInteger: Value={0}]", Value.ToString ());
		}

		public override DBColumn_Type_Enum GetColumnType ()
		{
			return DBColumn_Type_Enum.E_BigInteger;
		}

		/// <summary>
		/// Builds the value from the text of obj in radix 10, so an int 42 and the string "42" give
		/// the same value. A null obj throws when ToString is called.
		/// </summary>
		public override void SetValue (object obj)
		{
			Value = new BigInteger (obj.ToString(), 10);
		}

		public override object GetValue ()
		{
			return Value;
		}
	}
}

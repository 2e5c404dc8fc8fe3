/*
 * Attribute for properties that records a column's value type, its name, and its primary-key and
 * not-null flags; one property may carry several.
 */
using System;

namespace DB
{
	/// <summary>
	/// Defines db column.
	/// </summary>
	[AttributeUsage (AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
	public class DBColumnAttribute : Attribute
	{
		public DBColumnAttribute ()
		{

		}

		public DBColumn_Type_Enum ColumnType {
			get;
			set;
		}

		public string Name {
			get;
			set;
		}

		public bool PrimaryKey {
			get;
			set;
		}

		public bool NotNull {
			get;
			set;
		}
	}
}

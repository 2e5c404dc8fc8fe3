/*
 * Attribute for classes that records a table name and a DB_Type_Enum table type; a class may carry
 * several.
 */
using System;

namespace DB
{
	/// <summary>
	/// D b attribute.
	/// </summary>
	[AttributeUsage (AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
	public class DBTableAttribute : Attribute
	{
		public DBTableAttribute ()
		{
		}

		public string Name {
			get;
			set;
		}

		public DB_Type_Enum TableType {
			get;
			set;
		}
	}
}

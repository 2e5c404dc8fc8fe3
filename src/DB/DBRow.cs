/*
 * Holds one row's cells keyed by column name, with lookup by name or by position.
 */
using System.Collections.Generic;

namespace DB
{
	public class DBRow
	{
		public Dictionary<string, DBCol> columns;

		public DBRow ()
		{
			columns = new Dictionary<string, DBCol> ();
		}

		/// <summary>
		/// Reading an absent name yields null instead of throwing. Writing an absent name adds it,
		/// and writing an existing name replaces its cell.
		/// </summary>
		public DBCol this [string key] {
			get {
				if (columns.ContainsKey (key)) {
					return columns [key];
				} else {
					return null;
				}
			}
			set {
				if (columns.ContainsKey (key)) {
					columns [key] = value;
				} else {
					columns.Add (key, value);
				}
			}
		}

		/// <summary>
		/// The position indexes a list of the dictionary's keys that is rebuilt on every access,
		/// and Dictionary does not guarantee key order. An index outside 0..Count-1 throws.
		/// </summary>
		public DBCol this [int key] {
			get {
				List<string> columnsKey = new List<string> (columns.Keys);
				return this [columnsKey [key]];
			}
			set {
				List<string> columnsKey = new List<string> (columns.Keys);
				this [columnsKey [key]] = value;
			}
		}
	}
}

/*
 * Holds one cell of a DBRow: a column name paired with its typed DBValue.
 */
namespace DB
{
	public class DBCol
	{
		public DBCol ()
		{

		}

		public string ColumnName {
			get;
			set;
		}

		public DBValue DBValue {
			get;
			set;
		}
	}
}

// Stands in for the SQLite kit for Unity (SqliteDatabase), on Microsoft.Data.Sqlite; compiled into Game for DB.DBTable.
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
	private readonly string connectionString;

	/// <summary>
	/// Opens Application.persistentDataPath/dbName. A missing file is first made from
	/// Application.streamingAssetsPath/&lt;dbName without extension&gt;.sql (built aside, then moved in).
	/// </summary>
	public SqliteDatabase(string dbName)
	{
		string path = Path.Combine(Application.persistentDataPath, dbName);
		connectionString = ConnectionString(path);
		if (File.Exists(path)) return;
		Directory.CreateDirectory(Application.persistentDataPath);
		string script = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, Path.GetFileNameWithoutExtension(dbName) + ".sql"));
		string building = path + ".new";
		File.Delete(building);
		Run(ConnectionString(building), script, cmd => cmd.ExecuteNonQuery());
		File.Move(building, path);
	}

	private static string ConnectionString(string path)
	{
		return new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
	}

	private static T Run<T>(string connection, string sql, System.Func<SqliteCommand, T> work)
	{
		using (var conn = new SqliteConnection(connection)) {
			conn.Open();
			using (var cmd = conn.CreateCommand()) {
				cmd.CommandText = sql;
				return work(cmd);
			}
		}
	}

	/// <summary>
	/// Cells come back as the kit gives them: TEXT string, INTEGER int (a larger one BigInteger),
	/// REAL double, BLOB byte[], NULL null.
	/// </summary>
	public DB.DBTable ExecuteQuery(string sql)
	{
		return Run(connectionString, sql, cmd => {
			var table = new DB.DBTable();
			using (var reader = cmd.ExecuteReader()) {
				for (int i = 0; i < reader.FieldCount; i++) table.columns.Add(reader.GetName(i));
				while (reader.Read()) {
					object[] row = new object[reader.FieldCount];
					for (int i = 0; i < row.Length; i++) {
						object value = reader.GetValue(i);
						if (value is long l) value = l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : new BigInteger(l);
						row[i] = value is System.DBNull ? null : value;
					}
					table.AddRow(row);
				}
			}
			return table;
		});
	}

	public void ExecuteScript(string sql)
	{
		Run(connectionString, sql, cmd => cmd.ExecuteNonQuery());
	}

	public int ExecuteCount(string sql)
	{
		return System.Convert.ToInt32(Run(connectionString, sql, cmd => cmd.ExecuteScalar()));
	}

	/// <summary>
	/// CREATE and ALTER statements; an SQL error throws, as the game's upgrade steps expect.
	/// </summary>
	public void ExecuteCreate(string sql)
	{
		Run(connectionString, sql, cmd => cmd.ExecuteNonQuery());
	}
}

// Stands in for the game's server: its SQLite file of players, PK matches and reward claims.
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace GameServer
{
	/// <summary>One open connection; the server calls it under one lock. Every value goes in as a parameter.</summary>
	public sealed class Store : System.IDisposable
	{
		// A new player's record starts at the values of the client's own new HttpPlayer.
		private const string Schema = @"
CREATE TABLE IF NOT EXISTS players (
	id INTEGER PRIMARY KEY, loginName TEXT NOT NULL UNIQUE, name TEXT NOT NULL,
	salt BLOB NOT NULL, hash BLOB NOT NULL,
	gold TEXT NOT NULL DEFAULT '0', diamonds INTEGER NOT NULL DEFAULT 0, artifactPoint INTEGER NOT NULL DEFAULT 0,
	heroLevel TEXT NOT NULL DEFAULT '', equipment TEXT NOT NULL DEFAULT '-1,-1,-1,-1', equipmentLv TEXT NOT NULL DEFAULT '',
	heroDps TEXT NOT NULL DEFAULT '0', leadDps TEXT NOT NULL DEFAULT '23.0', crit INTEGER NOT NULL DEFAULT 0,
	regenerationTimes INTEGER NOT NULL DEFAULT 0, artifactLv TEXT NOT NULL DEFAULT '',
	bigLayer INTEGER NOT NULL DEFAULT 1, smallLayer INTEGER NOT NULL DEFAULT 0, floorNum INTEGER NOT NULL DEFAULT 1,
	rankLv INTEGER NOT NULL DEFAULT 1, srankLv INTEGER NOT NULL DEFAULT 1, status INTEGER NOT NULL DEFAULT 0,
	point INTEGER NOT NULL DEFAULT 0, totalPoint INTEGER NOT NULL DEFAULT 0, straight INTEGER NOT NULL DEFAULT 0,
	upRank INTEGER NOT NULL DEFAULT 0, downRank INTEGER NOT NULL DEFAULT 0, win INTEGER NOT NULL DEFAULT 0, lose INTEGER NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS matches (
	id INTEGER PRIMARY KEY, userId INTEGER NOT NULL, opponentId INTEGER NOT NULL, isWin INTEGER, delta INTEGER, startTime TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS claims (userId INTEGER NOT NULL, season TEXT NOT NULL, PRIMARY KEY (userId, season));";

		private readonly SqliteConnection connection;

		public Store(string path)
		{
			connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
			connection.Open();
			Exec(Schema);
		}

		public List<Dictionary<string, object>> Query(string sql, params (string, object)[] args)
		{
			List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
			using (SqliteCommand cmd = Command(sql, args))
			using (SqliteDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					Dictionary<string, object> row = new Dictionary<string, object>();
					for (int i = 0; i < reader.FieldCount; i++)
					{
						row[reader.GetName(i)] = reader.GetValue(i);
					}
					rows.Add(row);
				}
			}
			return rows;
		}

		public Dictionary<string, object> Row(string sql, params (string, object)[] args)
		{
			List<Dictionary<string, object>> rows = Query(sql, args);
			return rows.Count > 0 ? rows[0] : null;
		}

		public long Exec(string sql, params (string, object)[] args)
		{
			using (SqliteCommand cmd = Command(sql, args))
			{
				cmd.ExecuteNonQuery();
			}
			using (SqliteCommand last = Command("SELECT last_insert_rowid()"))
			{
				return (long)last.ExecuteScalar();
			}
		}

		private SqliteCommand Command(string sql, params (string, object)[] args)
		{
			SqliteCommand cmd = connection.CreateCommand();
			cmd.CommandText = sql;
			foreach ((string name, object value) in args)
			{
				cmd.Parameters.AddWithValue(name, value ?? System.DBNull.Value);
			}
			return cmd;
		}

		public void Dispose()
		{
			connection.Dispose();
		}
	}
}

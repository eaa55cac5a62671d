// Stand-in for the Unity SQLite helper the game used (SqliteDatabase, with DataTable.cs of src/
// as its result type). It runs each statement on Application.persistentDataPath/<name> through
// Mono.Data.Sqlite, creating that file first from the schema shipped as
// StreamingAssets/GameMaster.sql when it does not exist yet.
using System;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase {
	private readonly string dbName;

	public SqliteDatabase (string dbName) {
		this.dbName = dbName;
	}

	/// <summary>
	/// Runs one statement, binding values to its ? parameters in order. Rows hold INTEGER as
	/// int, REAL as double, TEXT as string and NULL as null, as the game's callers expect;
	/// errors are SqliteException.
	/// </summary>
	public DataTable ExecuteQuery (string query, params object[] values) {
		string path = Path.Combine(Application.persistentDataPath, dbName);
		bool create = !File.Exists(path);
		Directory.CreateDirectory(Application.persistentDataPath);
		using (SqliteConnection connection = new SqliteConnection("Data Source=" + path)) {
			connection.Open();
			if (create) {
				using (SqliteCommand schema = new SqliteCommand(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "GameMaster.sql")), connection)) {
					schema.ExecuteNonQuery();
				}
			}
			using (SqliteCommand command = new SqliteCommand(query, connection)) {
				foreach (object value in values) {
					command.Parameters.Add(new SqliteParameter { Value = value });
				}
				using (SqliteDataReader reader = command.ExecuteReader()) {
					DataTable table = new DataTable();
					for (int i = 0; i < reader.FieldCount; i++) {
						table.Columns.Add(reader.GetName(i));
					}
					while (reader.Read()) {
						object[] row = new object[reader.FieldCount];
						for (int i = 0; i < row.Length; i++) {
							object v = reader.IsDBNull(i) ? null : reader.GetValue(i);
							row[i] = v is long l && l >= int.MinValue && l <= int.MaxValue ? (int)l : v;
						}
						table.AddRow(row);
					}
					return table;
				}
			}
		}
	}
}

using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

// The app's data folder: persistentDataPath, with the database created from the schema the app ships.
public static class HostData
{
	public static void Prepare(string folder)
	{
		Directory.CreateDirectory(Path.Combine(folder, "data"));
		StandIn.DataPath = folder;
		string file = Path.Combine(folder, "data", "dbBaz.sqlite3");
		if (File.Exists(file))
			return;
		string schema;
		using (Stream s = typeof(DbAccess).Assembly.GetManifestResourceStream("schema.sql"))
		using (StreamReader r = new StreamReader(s))
			schema = r.ReadToEnd();
		using (SqliteConnection con = new SqliteConnection("URI=file:" + file))
		{
			con.Open();
			using (SqliteCommand cmd = con.CreateCommand())
			{
				cmd.CommandText = schema;
				cmd.ExecuteNonQuery();
			}
		}
	}

	// A fresh folder for a run or a test.
	public static string Fresh()
	{
		string folder = Path.Combine(Path.GetTempPath(), "standin-" + Path.GetRandomFileName());
		Prepare(folder);
		return folder;
	}
}

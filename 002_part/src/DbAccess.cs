/*
 * Reads and writes tag-keyed rows of the Extra table in a local SQLite file. Each getter or setter
 * opens the connection, runs one statement through the shared dbcmd and reader fields, then closes
 * everything, so calls must not overlap.
 */
using System;
using Mono.Data.Sqlite;
using UnityEngine;
using System.Data;

[Serializable]
public class DbAccess : UnityEngine.MonoBehaviour 
{
	private string connection;
	private IDbConnection dbcon;
	private IDbCommand dbcmd;
	private IDataReader reader;
	
	public DbAccess () 
	{
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void OpenDB ()
	{
		connection = "URI=" + Application.persistentDataPath + "/data/dbBaz.sqlite3";
		dbcon = new SqliteConnection(connection);
		dbcon.Open();
	}
	
	public virtual void CloseDB ()
	{
		// Closes the reader before disposing its command and then the connection; OpenDB must have
		// run first, or dbcon is null.
		if (reader != null) 
		{
			reader.Close();
		}
		reader = null;
		if (dbcmd != null) 
		{
			dbcmd.Dispose();
		}
		dbcmd = null;
		dbcon.Close();
		dbcon = null;
	}
	
	public virtual void BasicQuery (string query)
	{
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = query;
		reader = dbcmd.ExecuteReader();
	}
	
	public virtual bool GetEntrataShow ()
	{
		this.OpenDB();
		this.BasicQuery("SELECT value FROM Extra WHERE tag='Entrata'");
		int rit = 0;
		// A missing row leaves rit at 0, the same as a stored 0.
		if (reader.Read()) 
		{
			rit = reader.GetInt16(0);
		}
		this.CloseDB();
		// The first call returns false and sets the value to 1, so later calls return true once
		// the row exists.
		if (rit == 0) 
		{
			this.SetEntrataShow();
		}
		bool shown;
		if (rit == 0) 
		{
			shown = false;
		}
		else 
		{
			shown = true;
		}
		return shown;
	}
	
	public virtual void SetEntrataShow ()
	{
		this.OpenDB();
		this.BasicQuery("UPDATE Extra SET value=1 WHERE tag='Entrata'");
		this.CloseDB();
	}
	
	public virtual string GetMeteoCitta ()
	{
		this.OpenDB();
		this.BasicQuery("SELECT stringValue FROM Extra WHERE tag='Meteo_citta'");
		string cittaName = null;
		// Returns null when no row matches.
		if (reader.Read()) 
		{
			cittaName = reader.GetString(0);
		}
		this.CloseDB();
		return cittaName;
	}
	
	public virtual void SetMeteoCitta (string cittaName)
	{
		this.OpenDB();
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = "UPDATE Extra SET stringValue=@citta WHERE tag='Meteo_citta'";
		IDbDataParameter param = dbcmd.CreateParameter();
		param.ParameterName = "@citta";
		// The name is bound as a parameter, so quotes in it need no escaping; null is stored as an
		// empty string.
		param.Value = cittaName ?? "";
		dbcmd.Parameters.Add(param);
		reader = dbcmd.ExecuteReader();
		this.CloseDB();
	}
	
	public virtual void Main ()
	{
	}
}

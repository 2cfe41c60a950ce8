using System;
using System.Xml.XPath;
using System.Runtime;
using System.Runtime.CompilerServices;
using Mono.Data.Sqlite;
using UnityEngine;
using System.Data;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Opens a new SQLite connection for each call and closes it before returning; no connection stays
/// open between calls.
/// </summary>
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
		// The file lives under persistentDataPath/data; this connection string does not create
		// that directory.
		connection = (string) RuntimeServices.op_Addition(RuntimeServices.op_Addition("URI=", UnityEngine.Application.persistentDataPath), "/data/dbBaz.sqlite3");
		dbcon = (IDbConnection) new Mono.Data.Sqlite.SqliteConnection(connection) as IDbConnection;
		dbcon.Open();
	}
	
	public virtual void CloseDB ()
	{
		// Closes the reader before disposing the command and closing the connection.
		if (!RuntimeServices.EqualityOperator(reader, null)) 
		{
			reader.Close();
		}
		reader = (IDataReader) null;
		if (!RuntimeServices.EqualityOperator(dbcmd, null)) 
		{
			dbcmd.Dispose();
		}
		dbcmd = (IDbCommand) null;
		dbcon.Close();
		dbcon = (IDbConnection) null;
	}
	
	public virtual void BasicQuery (string query)
	{
		dbcmd = (IDbCommand) dbcon.CreateCommand();
		dbcmd.CommandText = (string) query;
		reader = (IDataReader) dbcmd.ExecuteReader();
	}
	
	public virtual bool GetEntrataShow ()
	{
		this.OpenDB();
		this.BasicQuery("SELECT value FROM Extra WHERE tag='Entrata'");
		int rit = (int) 0;
		if (reader.Read()) 
		{
			rit = (int) reader.GetInt16(0);
		}
		this.CloseDB();
		// On first launch (value 0 or missing row) the flag is set to 1, so only the first call
		// returns false.
		if ((int)rit == 0) 
		{
			this.SetEntrataShow();
		}
		bool shown;
		if ((int)rit == 0) 
		{
			shown = (bool) false;
		}
		else 
		{
			shown = (bool) true;
		}
		return (bool) shown;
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
		string cittaName = (string) null;
		if (reader.Read()) 
		{
			cittaName = (string) reader.GetString(0);
		}
		this.CloseDB();
		return (string) cittaName;
	}
	
	public virtual void SetMeteoCitta (string cittaName)
	{
		this.OpenDB();
		dbcmd = (IDbCommand) dbcon.CreateCommand();
		// The city is bound as a parameter, so quotes in the name stay in the stored value; null
		// is stored as an empty string.
		dbcmd.CommandText = "UPDATE Extra SET stringValue=@citta WHERE tag='Meteo_citta'";
		IDbDataParameter param = dbcmd.CreateParameter();
		param.ParameterName = "@citta";
		param.Value = cittaName ?? "";
		dbcmd.Parameters.Add(param);
		reader = (IDataReader) dbcmd.ExecuteReader();
		this.CloseDB();
	}
	
	public virtual void Main ()
	{
	}
}

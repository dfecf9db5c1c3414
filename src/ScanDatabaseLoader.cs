using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using ElraRo.SecBase;

public sealed class ScanDatabaseLoader
{
	private readonly ScanState database;

	public ScanDatabaseLoader()
	{
		database = new ScanState();
	}

	/// <summary>
	/// Returns 0 when the database file is missing or reading fails. path defaults to AppContext.GetSignaturesDbPath().
	/// </summary>
	public int GetDatabaseVersion(string path = null)
	{
		path = path ?? AppContext.GetSignaturesDbPath();
		ScanState versionDatabase = null;
		int dbVer = 0;
		try
		{
			if (PathHelper.FileExists(path))
			{
				versionDatabase = new ScanState();
				versionDatabase.OpenConnection(path, false, true, true, "", "");
				dbVer = versionDatabase.ReadInt("select Version from DatabaseDetail");
				if (versionDatabase.GetConnection().State == ConnectionState.Open)
				{
					versionDatabase.GetConnection().Close();
				}
			}
		}
		catch (Exception ex)
		{
			versionDatabase?.GetConnection()?.Close();
			versionDatabase = null;
			AppContext.Log.Write("cDataLoader|GetDatabaseVersion|", ex);
			dbVer = 0;
		}
		return dbVer;
	}

	/// <summary>
	/// The database update (MainWindowViewModel's updateWorker): downloads the signature database
	/// from the setting "dbupdateurl" and replaces AppContext.GetSignaturesDbPath() when the downloaded one has a
	/// newer DatabaseDetail.Version. True when the database was replaced, false when the local one is
	/// already the newest, null when it could not be fetched or copied.
	/// </summary>
	public bool? UpdateDatabase()
	{
		string download = Path.Combine(AppContext.GetTempFolder(), "Signatures.download.db");
		try
		{
			using (System.Net.WebClient client = new System.Net.WebClient())
			{
				client.DownloadFile(AppContext.Store.GetString("dbupdateurl"), download);
			}
			if (GetDatabaseVersion(download) <= GetDatabaseVersion())
			{
				return false;
			}
			File.Copy(download, AppContext.GetSignaturesDbPath(), true);
			return true;
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cDataLoader|UpdateDatabase|", ex);
			return null;
		}
		finally
		{
			File.Delete(download);
		}
	}

	/// <summary>
	/// The list is always created or cleared first, so on false it is empty. Only string elements
	/// are added; other types of T read rows but add nothing.
	/// </summary>
	public bool FillDataFromDb<T>(ref List<T> items, eSecScanType listName, bool convertToLower, string conditionClause)
	{
		if (items == null)
		{
			items = new List<T>();
		}
		else
		{
			items.Clear();
		}
		SQLiteDataReader sqlReader = null;
		try
		{
			if (!File.Exists(AppContext.GetSignaturesDbPath()))
			{
				return false;
			}
			database.OpenForReading(AppContext.GetSignaturesDbPath());
			// conditionClause is appended after the table name as raw SQL text.
			sqlReader = database.ExecuteReader("select d from " + EnumKeyResolver.GetKey(listName) + " " + conditionClause);
			int counter = 0;
			while (sqlReader.Read())
			{
				counter++;
				if (typeof(T).Equals(typeof(string)))
				{
					string stringVal = sqlReader.GetString(0);
					if (convertToLower)
					{
						stringVal = stringVal.ToLower();
					}
					items.Add((T)Convert.ChangeType(stringVal, typeof(string)));
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("FilldataFromDB|", ex);
			return false;
		}
		finally
		{
			// This also runs on the early return for a missing file.
			if (sqlReader != null)
			{
				sqlReader.Dispose();
			}
			if (database.GetConnection() != null)
			{
				database.GetConnection().Close();
			}
		}
		GC.Collect();
		return true;
	}
}

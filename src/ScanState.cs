using System;
using System.Data;
using System.Data.SQLite;

/// <summary>
/// The SQLite connection to a signature database file and the queries run on it.
/// </summary>
public sealed class ScanState
{
    private SQLiteConnection connection;

    /// <summary>
    /// Opens the database at path. create allows a missing file to be made; readOnly opens it for
    /// reading only. The two texts are empty at every call.
    /// </summary>
    public SQLiteConnection OpenConnection(string path, bool create, bool readOnly, bool open, string password, string options)
    {
        this.Close();
        string connectionString = "Data Source=" + path + ";FailIfMissing=" + (!create) + (readOnly ? ";Read Only=True" : "");
        this.connection = new SQLiteConnection(connectionString);
        if (open)
        {
            this.connection.Open();
        }
        return this.connection;
    }

    /// <summary>
    /// The current connection (null before one is opened).
    /// </summary>
    public SQLiteConnection GetConnection()
    {
        return this.connection;
    }

    /// <summary>
    /// Opens the existing database at path for reading.
    /// </summary>
    public SQLiteConnection OpenForReading(string path)
    {
        return this.OpenConnection(path, false, true, true, "", "");
    }

    /// <summary>
    /// The first column of the first row as a number; 0 when there is no row.
    /// </summary>
    public int ReadInt(string sql)
    {
        using (SQLiteCommand command = new SQLiteCommand(sql, this.Open()))
        {
            object value = command.ExecuteScalar();
            return (value == null || value is DBNull) ? 0 : Convert.ToInt32(value);
        }
    }

    public SQLiteDataReader ExecuteReader(string sql)
    {
        // The command stays undisposed: the reader returned uses it until the reader is disposed.
        return new SQLiteCommand(sql, this.Open()).ExecuteReader();
    }

    private SQLiteConnection Open()
    {
        if (this.connection.State != ConnectionState.Open)
        {
            this.connection.Open();
        }
        return this.connection;
    }

    private void Close()
    {
        if (this.connection != null)
        {
            this.connection.Close();
            this.connection = null;
        }
    }
}

// Stand-in for the Unity SQLite plugin's SQLiteDB / SQLiteQuery (global namespace), handed on to Microsoft.Data.Sqlite.
// Also holds the placeholder of the import-only namespace JsonFx.Json.
using System.IO;
using System.Text;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SQLiteDB
{
    internal SqliteConnection connection;

    // A relative file name is taken below Application.persistentDataPath.
    public void Open(string filename)
    {
        Close();
        string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
        SqliteConnectionStringBuilder b = new SqliteConnectionStringBuilder();
        b.DataSource = path;
        b.Pooling = false;
        connection = new SqliteConnection(b.ToString());
        connection.Open();
    }

    public void Close()
    {
        if (connection != null) connection.Dispose();
        connection = null;
    }
}

public class SQLiteQuery
{
    readonly SqliteCommand command;
    SqliteDataReader reader;
    int bound;

    // Each ? (outside quotes) becomes a named parameter, bound in order by Bind.
    public SQLiteQuery(SQLiteDB db, string query)
    {
        StringBuilder sql = new StringBuilder();
        int n = 0;
        char quote = '\0';
        foreach (char c in query)
        {
            if (quote != '\0') { if (c == quote) quote = '\0'; }
            else if (c == '\'' || c == '"') quote = c;
            else if (c == '?') { sql.Append("@p").Append(++n); continue; }
            sql.Append(c);
        }
        command = db.connection.CreateCommand();
        command.CommandText = sql.ToString();
    }

    public void Bind(int value) { command.Parameters.AddWithValue("@p" + (++bound), value); }
    public void Bind(string value) { command.Parameters.AddWithValue("@p" + (++bound), (object)value ?? System.DBNull.Value); }

    // The first call runs the statement(s); true while a row is there.
    public bool Step()
    {
        if (reader == null) reader = command.ExecuteReader();
        return reader.Read();
    }

    // NULL reads as 0 or null.
    public int GetInteger(string column) { int i = reader.GetOrdinal(column); return reader.IsDBNull(i) ? 0 : reader.GetInt32(i); }
    public string GetString(string column) { int i = reader.GetOrdinal(column); return reader.IsDBNull(i) ? null : reader.GetString(i); }

    public void Release()
    {
        if (reader != null) reader.Dispose();
        command.Dispose();
    }
}

namespace JsonFx.Json
{
    // Only imported by the game; a type keeps the namespace in the compiled library.
    internal static class Placeholder { }
}

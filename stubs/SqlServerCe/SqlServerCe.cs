// Stand-in for SQL Server Compact (System.Data.SqlServerCe), which is not served here and
// does not run off Windows. It holds only the members GoldenLotto calls and hands the work
// on to SQLite (Microsoft.Data.Sqlite): db.sdf is an SQLite file made from db.sql.
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection
    {
        internal readonly SqliteConnection connection;
        internal SqlCeTransaction transaction;

        /// <summary>
        /// All text after the first '=' becomes the path; SQL Server Compact parses each keyword.
        /// </summary>
        public SqlCeConnection(string connectionString)
        {
            // "Data Source=<dir>\db.sdf": the file must exist, as with SQL CE
            string file = connectionString.Substring(connectionString.IndexOf('=') + 1).Replace('\\', Path.DirectorySeparatorChar);
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = SqliteOpenMode.ReadWrite }.ToString());
        }

        public ConnectionState State { get { return connection.State; } }

        public void Open() { connection.Open(); }

        public void Close()
        {
            if (transaction != null)
                transaction.Rollback();
            connection.Close();
        }

        public SqlCeTransaction BeginTransaction()
        {
            transaction = new SqlCeTransaction(this, connection.BeginTransaction());
            return transaction;
        }
    }

    public class SqlCeTransaction
    {
        readonly SqlCeConnection conn;
        internal readonly SqliteTransaction transaction;

        internal SqlCeTransaction(SqlCeConnection conn, SqliteTransaction transaction)
        {
            this.conn = conn;
            this.transaction = transaction;
        }

        public void Commit() { transaction.Commit(); conn.transaction = null; }

        public void Rollback() { transaction.Rollback(); conn.transaction = null; }
    }

    public class SqlCeCommand
    {
        readonly SqliteCommand command;
        readonly SqlCeConnection conn;

        public SqlCeCommand(string sql, SqlCeConnection conn)
        {
            this.conn = conn;
            command = new SqliteCommand(Dates(sql), conn.connection);
        }

        public SqliteParameterCollection Parameters { get { return command.Parameters; } }

        public int ExecuteNonQuery()
        {
            command.Transaction = conn.transaction == null ? null : conn.transaction.transaction;
            return command.ExecuteNonQuery();
        }

        public SqlCeDataReader ExecuteReader()
        {
            command.Transaction = conn.transaction == null ? null : conn.transaction.transaction;
            return new SqlCeDataReader(command.ExecuteReader());
        }

        // Database.cs writes dates into the SQL text as DateTime.ToString() of the current culture,
        // and SQL CE stores and compares them as dates: each such literal becomes a sortable date,
        // and an empty one (no date picked) becomes NULL, which matches nothing.
        static string Dates(string sql)
        {
            return Regex.Replace(sql, "'((?:[^']|'')*)'", m =>
            {
                DateTime date;
                // Any empty quoted literal becomes NULL here, date or not; SQL Server Compact
                // keeps it as an empty string.
                if (m.Groups[1].Value == "")
                    return "NULL";
                if (DateTime.TryParseExact(m.Groups[1].Value, "G", CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    return "'" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                return m.Value;
            });
        }
    }

    public class SqlCeDataReader
    {
        readonly SqliteDataReader reader;

        internal SqlCeDataReader(SqliteDataReader reader) { this.reader = reader; }

        public bool Read() { return reader.Read(); }

        public string GetString(int i) { return reader.GetString(i); }

        public int GetInt32(int i) { return reader.GetInt32(i); }

        public DateTime GetDateTime(int i) { return reader.GetDateTime(i); }

        public bool IsDBNull(int i) { return reader.IsDBNull(i); }
    }
}

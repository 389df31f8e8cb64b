// Stand-in for System.Data.SQLite's SQLiteConnection, SQLiteCommand and SQLiteParameterCollection (not loadable
// here): the members the repo's code calls, handed on to Mono.Data.Sqlite.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    /// <summary>
    /// Unlike System.Data.SQLite, where SQLiteConnection derives from DbConnection, this stub is
    /// only IDisposable and hands each call to a Mono.Data.Sqlite connection, so it cannot stand
    /// where a DbConnection is expected.
    /// </summary>
    public class SQLiteConnection : IDisposable
    {
        private readonly SqliteConnection m_Connection;

        public SQLiteConnection(string connectionString)
        {
            m_Connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            m_Connection.Open();
        }

        public void Close()
        {
            m_Connection.Close();
        }

        public SQLiteCommand CreateCommand()
        {
            return new SQLiteCommand(m_Connection.CreateCommand());
        }

        public void Dispose()
        {
            m_Connection.Dispose();
        }
    }

    public class SQLiteCommand : IDisposable
    {
        private readonly SqliteCommand m_Command;

        internal SQLiteCommand(SqliteCommand command)
        {
            m_Command = command;
        }

        public string CommandText
        {
            get { return m_Command.CommandText; }
            set { m_Command.CommandText = value; }
        }

        public SQLiteParameterCollection Parameters
        {
            get { return new SQLiteParameterCollection(m_Command.Parameters); }
        }

        public SQLiteDataReader ExecuteReader()
        {
            return new SQLiteDataReader(m_Command.ExecuteReader());
        }

        public SQLiteDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new SQLiteDataReader(m_Command.ExecuteReader(behavior));
        }

        public void Dispose()
        {
            m_Command.Dispose();
        }
    }

    public class SQLiteParameterCollection
    {
        private readonly SqliteParameterCollection m_Parameters;

        internal SQLiteParameterCollection(SqliteParameterCollection parameters)
        {
            m_Parameters = parameters;
        }

        public DbParameter AddWithValue(string parameterName, object value)
        {
            return m_Parameters.AddWithValue(parameterName, value);
        }
    }
}

// Stand-in for Enterprise Library Data's Database (not served by any registry): commands built on one
// connection string and ADO.NET provider, each run on its own connection. A reader from ExecuteReader closes
// its connection when it is closed; a null parameter value is sent as DBNull.
using System;
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class Database
    {
        private readonly string m_ConnectionString;
        private readonly DbProviderFactory m_Factory;

        /// <summary>
        /// Unlike Enterprise Library, where Database is abstract and a subclass such as SqlDatabase
        /// is made for each provider, this class is concrete and serves every provider alike.
        /// </summary>
        public Database(string connectionString, DbProviderFactory factory)
        {
            m_ConnectionString = connectionString;
            m_Factory = factory;
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            return CreateCommand(CommandType.Text, query);
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return CreateCommand(CommandType.StoredProcedure, storedProcedureName);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddNewParameter(command, name, dbType, ParameterDirection.Input, null, DataRowVersion.Default, value);
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddNewParameter(command, name, dbType, ParameterDirection.Output, null, DataRowVersion.Default, DBNull.Value).Size = size;
        }

        public void AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction,
            string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            AddNewParameter(command, name, dbType, direction, sourceColumn, sourceVersion, value);
        }

        private static DbParameter AddNewParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction,
            string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            var parameter = command.CreateParameter();
            // The name is used exactly as given, so GetParameterValue must be called with the same
            // spelling; Enterprise Library's SqlDatabase puts "@" in front of a name that lacks
            // it.
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Direction = direction;
            parameter.SourceColumn = sourceColumn ?? string.Empty;
            parameter.SourceVersion = sourceVersion;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
            return parameter;
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[name].Value;
        }

        public IDataReader ExecuteReader(DbCommand command)
        {
            var connection = Open(command);
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public IDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            return ExecuteReader(CreateCommand(commandType, commandText));
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            using (Open(command))
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar(DbCommand command)
        {
            using (Open(command))
                return command.ExecuteScalar();
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            using (Open(command))
            {
                var adapter = m_Factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                var dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        private DbCommand CreateCommand(CommandType commandType, string commandText)
        {
            var command = m_Factory.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            return command;
        }

        private DbConnection Open(DbCommand command)
        {
            var connection = m_Factory.CreateConnection();
            connection.ConnectionString = m_ConnectionString;
            connection.Open();
            command.Connection = connection;
            return connection;
        }
    }
}

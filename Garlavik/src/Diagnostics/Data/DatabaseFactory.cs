using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Garlavik.Diagnostics.Data
{
	/// <summary>
	/// Creates a Database over a bare connection string rather than a configured name, such as the
	/// per-employer connection strings that the connection service hands out (008 DatabaseHelper);
	/// those name SQL Server databases.
	/// </summary>
	public static class DatabaseFactory
	{
		public static Database Create(string connectionString)
		{
			return new Database(connectionString, SqlClientFactory.Instance);
		}
	}
}

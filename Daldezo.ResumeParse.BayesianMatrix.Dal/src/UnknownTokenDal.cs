/*
 * Sends a token and a count to a stored procedure and reports whether the procedure signalled
 * success through its boolean result output.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using Garlavik.Logging;
using System.Data.SqlClient;

namespace Daldezo.ResumeParse.BayesianMatrix.Dal
{
    public sealed class UnknownTokenDal
    {
        private static string connectionStringName = "BayesianMatrix";

        /// <summary>
        /// Returns true only when the procedure completes and sets result to true. The long count
        /// is bound as DbType.Int32. Thrown errors and a DBNull result, which breaks the bool cast,
        /// are logged by message and give false.
        /// </summary>
        public static bool AddUnknownTokenCount(string token, long count)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd = database.GetStoredProcCommand("sp_add_unknown_token_count");

            database.AddInParameter(cmd, "token", DbType.String, token);
            database.AddInParameter(cmd, "addcount", DbType.Int32, count);
            database.AddOutParameter(cmd, "result", DbType.Boolean, 100);

            try
            {
                database.ExecuteNonQuery(cmd);

                if (!(bool)database.GetParameterValue(cmd, "result"))
                {
                    LoggerHelper.WriteInfomation(string.Format("add unknown token count failed. token : {0}\t count : {1}", token, count));
                    return false;
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteInfomation(ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteInfomation(ex.Message);
                return false;
            }

            return true;
        }
    }
}

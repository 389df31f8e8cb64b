/*
 * Accumulates and reads counts used by the transformation model: how often one field follows
 * another, and how often each field appears first. Each increment sends an addcount to a stored
 * procedure and returns false when the procedure's result output is false or the call throws.
 * Reads select a whole table and reshape it into dictionaries. The transition result uses the same
 * shape as TransformationProbabilityDal's reader, with the column name as the outer key and the
 * row's "field" value as the inner key. Errors are logged by message only, and readers return null
 * on any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using Garlavik.Logging;
using System.Data.SqlClient;

namespace Daldezo.ResumeParse.BayesianMatrix.Dal
{
    public sealed class TransformationStatisticsDal
    {
        private static string connectionStringName = "BayesianMatrix";

        /// <summary>
        /// Sends the from field, to field and count to the procedure. The result is true only when
        /// the procedure's boolean result output is true; a DBNull output makes the cast throw and
        /// yields false.
        /// </summary>
        public static bool AddTransformationCount(string fromField, string toField, int count)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd = database.GetStoredProcCommand("sp_statistics_add_transformation_count");

            database.AddInParameter(cmd, "from", DbType.String, fromField);
            database.AddInParameter(cmd, "to", DbType.String, toField);
            database.AddInParameter(cmd, "addcount", DbType.Int32, count);
            database.AddOutParameter(cmd, "result", DbType.Boolean, 100);

            try
            {
                database.ExecuteNonQuery(cmd);

                if (!(bool)database.GetParameterValue(cmd, "result"))
                {
                    LoggerHelper.WriteInfomation(string.Format("add transformation count failed. token : {0}\t field : {1}", fromField, toField));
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

        /// <summary>
        /// Pivots t_transformation_field into column→row field→count, skipping the "field" column
        /// itself. An empty table gives an empty dictionary, and any failure gives null.
        /// </summary>
        public static Dictionary<string, Dictionary<string, int>> GetTransformationStatistics()
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            string cmdText = @"select * from t_transformation_field";
            DbCommand cmd = database.GetSqlStringCommand(cmdText);

            try
            {
                DataTable table = database.ExecuteDataSet(cmd).Tables[0];

                Dictionary<string, Dictionary<string, int>> dictionary = new Dictionary<string, Dictionary<string, int>>();

                foreach (DataRow row in table.Rows)
                {
                    foreach (DataColumn column in table.Columns)
                    {
                        if (column.ColumnName == "field")
                            continue;

                        Dictionary<string, int> statistics;

                        if (!dictionary.ContainsKey(column.ColumnName))
                        {
                            statistics = new Dictionary<string, int>();
                            dictionary.Add(column.ColumnName, statistics);
                        }

                        dictionary.TryGetValue(column.ColumnName, out statistics);

                        // Unboxing to int needs the column value to be exactly a boxed Int32. A
                        // bigint or decimal column would throw InvalidCastException, and the
                        // method would return null.
                        statistics[(string) row["field"]] = (int) row[column.ColumnName];
                    }
                }

                return dictionary;
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteInfomation(ex.Message);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteInfomation(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Sends one field's count increment. Success and failure are reported the same way as in
        /// AddTransformationCount.
        /// </summary>
        public static bool AddFieldInitalAppearanceCount(string field, int count)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd = database.GetStoredProcCommand("sp_statistics_add_field_initial_appearance_count");

            database.AddInParameter(cmd, "field", DbType.String, field);
            database.AddInParameter(cmd, "addcount", DbType.Int32, count);
            database.AddOutParameter(cmd, "result", DbType.Boolean, 100);

            try
            {
                database.ExecuteNonQuery(cmd);

                if (!(bool)database.GetParameterValue(cmd, "result"))
                {
                    LoggerHelper.WriteInfomation(string.Format("add transformation count failed. field : {0}", field));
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

        /// <summary>
        /// Reads field→count from the initial appearance statistics. A repeated field keeps its
        /// last row's count, and "count" must unbox as int, or null is returned.
        /// </summary>
        public static Dictionary<string, int> GetFieldInitialAppearanceStatistics()
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            string cmdText = @"select * from t_transformation_field_initial_appearance_statistics";
            DbCommand cmd = database.GetSqlStringCommand(cmdText);

            try
            {
                DataTable table = database.ExecuteDataSet(cmd).Tables[0];

                Dictionary<string, int> dictionary = new Dictionary<string, int> ();

                foreach (DataRow row in table.Rows)
                {
                    dictionary[(string)row["field"]] = (int)row["count"];
                }

                return dictionary;
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteInfomation(ex.Message);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteInfomation(ex.Message);
            }

            return null;
        }

    }
}

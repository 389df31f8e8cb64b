/*
 * Wraps a table of per-field token counts and the stored procedures around it. Each static method
 * opens a Database from the "BayesianMatrix" connection string name and runs one command. The
 * writers, AddTokenCount and DeleteToken, log any exception and return false. The readers log
 * exceptions and return a sentinel instead: -1 for scalar counts, or whatever list or dictionary
 * entries were read before the failure. No state is kept between calls, so the methods can be
 * called in any order, and the column layout read by GetAllFieldTokenStatisticsDic follows the
 * field list the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Garlavik.Logging;

namespace Daldezo.ResumeParse.BayesianMatrix.Dal
{
    public sealed class FieldTokenStatisticsDal
    {
        /// <summary>
        /// Name of the connection string entry that DatabaseFactory resolves on every call; the
        /// other data classes here use the same name.
        /// </summary>
        private static string connectionStringName = "BayesianMatrix";

        /// <summary>
        /// Adds count to the stored tally for the token in the given field. Success needs both a
        /// clean execution and a true value in the procedure's result output parameter.
        /// </summary>
        public static bool AddTokenCount(string token,string field, int count)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand comd = db.GetStoredProcCommand("sp_statistics_add_field_token_count");
            db.AddInParameter(comd, "token", DbType.String, token);
            db.AddInParameter(comd, "fieldname", DbType.String, field);
            db.AddInParameter(comd, "addcount", DbType.Int32, count);
            db.AddOutParameter(comd, "result", DbType.Boolean, 100);

            try
            {
                db.ExecuteNonQuery(comd);
                // A false result is logged with the token and field so a failed increment can be
                // traced. A DBNull result fails the cast to bool and lands in the general catch,
                // which also returns false.
                if (!(bool)db.GetParameterValue(comd, "result"))
                {
                    LoggerHelper.WriteInfomation(string.Format("add field token count failed. token : {0}\t field : {1}", token, field));
                    return false;
                }
            }
            catch (SqlException sqlex)
            {
                LoggerHelper.WriteInfomation(sqlex.Message);
                return false;
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteInfomation(ex.Message);
                return false;  
            }
            return true;
        }

        public static bool DeleteToken(string token)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            // This parameterised delete removes every row for the token across all fields. It
            // returns true even when no row matches.
            DbCommand comd = db.GetSqlStringCommand("delete from t_statistics_field_token_count where token = @token");
            db.AddInParameter(comd, "token", DbType.String, token);

            try
            {
                db.ExecuteNonQuery(comd);
            }
            catch (SqlException sqlex)
            {
                LoggerHelper.WriteInfomation(sqlex.Message);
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
        /// Returns the first column of the first row as the field's sum, read as an int and widened
        /// to Int64. A value of -1 means no row came back or the call failed, which callers can
        /// tell apart from a real zero.
        /// </summary>
        public static Int64 GetFieldTokenSum(string field)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand comd = db.GetStoredProcCommand("sp_get_field_token_sum");
            db.AddInParameter(comd, "fieldname", DbType.String, field);
            db.AddOutParameter(comd, "result", DbType.Boolean, 100);
            try
            {
                using (IDataReader reader = db.ExecuteReader(comd))
                {
                    if (reader.Read())
                    {
                        return reader.GetInt32(0);
                    }
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
            }
            return -1;
        }

        /// <summary>
        /// Has the same shape as GetFieldTokenSum for one token in one field: the first column of
        /// the first row, or -1 when nothing is returned or an exception is logged.
        /// </summary>
        public static int GetFieldTokenCount(string field,string token)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand comd = db.GetStoredProcCommand("sp_get_field_token_count");
            db.AddInParameter(comd, "token", DbType.String, token);
            db.AddInParameter(comd, "fieldname", DbType.String, field);
            db.AddOutParameter(comd, "result", DbType.Boolean, 100);
            try
            {
                using (IDataReader reader = db.ExecuteReader(comd))
                {
                    if (reader.Read())
                    {
                        return reader.GetInt32(0);
                    }
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
            }
            return -1;
        }

        //sp_get_field_token_0_token_count
        public static int GetFieldTokenZeroTokenCount(string field)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand comd = db.GetStoredProcCommand("sp_get_field_token_0_token_count");
            db.AddInParameter(comd, "fieldname", DbType.String, field);
            db.AddOutParameter(comd, "result", DbType.Boolean, 100);
            try
            {
                using (IDataReader reader = db.ExecuteReader(comd))
                {
                    if (reader.Read())
                    {
                        return reader.GetInt32(0);
                    }
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
            }
            return -1;
        }

        /// <summary>
        /// Collects the first column of every returned row. On an error, the list holds the tokens
        /// read so far rather than being null, so an empty list can mean either no tokens or an
        /// early failure.
        /// </summary>
        public static IList<string> GetAllTokenList()
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd = db.GetStoredProcCommand("sp_get_all_token");

            IList<string> tokenList = new List<string>();
            try
            {
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        tokenList.Add(reader.GetString(0));
                    }
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
            }
            return tokenList;
        }

        /// <summary>
        /// Maps the token in column 0 to the count in column 1 for the field. A repeated token
        /// makes Dictionary.Add throw; that exception is caught, so the caller gets only the rows
        /// read before the duplicate.
        /// </summary>
        public static Dictionary<string, int> GetFieldTokenCountDic(string field)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand comd = db.GetStoredProcCommand("sp_get_field_token_count_dic");
            db.AddInParameter(comd, "fieldname", DbType.String, field);
            db.AddOutParameter(comd, "result", DbType.Boolean, 100);
            Dictionary<string, int> dic = new Dictionary<string, int>();
            try
            {
                using (IDataReader reader = db.ExecuteReader(comd))
                {
                    while (reader.Read())
                    {
                        dic.Add(reader.GetString(0), reader.GetInt32(1));
                    }
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
            }
            return dic;
        }

        /// <summary>
        /// Builds one int array per token from the whole table, where index i holds the column
        /// named allFieldList[i]. For example, with fields ["name","phone"], a row whose name
        /// column is 3 and phone column is 0 yields [3, 0], keyed by its first column.
        /// </summary>
        public static Dictionary<string, int[]> GetAllFieldTokenStatisticsDic(List<string> allFieldList)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand comd = db.GetSqlStringCommand("select * from [dbo].[t_statistics_field_token_count]");
            Dictionary<string, int[]> dic = new Dictionary<string, int[]>();
            try
            {
                using (IDataReader reader = db.ExecuteReader(comd))
                {
                    while (reader.Read())
                    {
                        int[] tokenCountArray = new int[allFieldList.Count];
                        for (int i = 0; i < allFieldList.Count; i++)
                        {
                            // Each field name must match a column that holds an int. An unknown
                            // column, a null or another type throws and ends the read, leaving
                            // only the tokens collected so far.
                            tokenCountArray[i] = (int)reader[allFieldList[i]];
                        }
                        // Column 0 is used as the token key, and a duplicate key throws out of Add
                        // in the same way.
                        dic.Add(reader.GetString(0), tokenCountArray);   
                    }
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
            }
            return dic;
        }
    }
}

/*
 * Reads and updates per-field length statistics in the BayesianMatrix database, one stored
 * procedure per method. One method adds a count for a length and field, and another copies one row
 * to another by id. Four scalar getters each return the Int32 in the first column of the first
 * row, and two collection getters return a list of lengths or a length-to-count map. Every method
 * creates its own Database from the shared connection-string name. Exceptions raised while a
 * command runs are logged and returned as false, -1, or a partial collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Daldezo.ResumeParse.BayesianMatrix.Dal
{
    public sealed class FieldLengthStatisticsDal
    {
        private static String connectionStringName = "BayesianMatrix";

        /// <summary>
        /// Sends a length, a field name and an amount to the add procedure. Returns true only when
        /// nothing throws and the result output is true. A DBNull result fails the Boolean cast and
        /// is logged as a failure.
        /// </summary>
        public static Boolean AddFieldLengthCount(Int32 length, String field, Int32 count)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_statistics_add_field_length_count");

            database.AddInParameter(dbCommand, "length", DbType.Int32, length);
            database.AddInParameter(dbCommand, "fieldname", DbType.String, field);
            database.AddInParameter(dbCommand, "addcount", DbType.Int32, count);
            database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

            try
            {
                database.ExecuteNonQuery(dbCommand);

                if (!(Boolean)database.GetParameterValue(dbCommand, "result"))
                {
                    return false;
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
                return false;
            }
            catch (System.Exception ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns column 0 of the first row, or -1 when the procedure yields no row or anything
        /// throws. A DBNull value or a column that is not int makes GetInt32 throw and also gives
        /// -1. The -1 keeps a failure apart from a real count of zero. The result output parameter
        /// is added but not read.
        /// </summary>
        public static Int32 GetFieldPhraseSum(String field)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_get_field_phrase_sum");
            database.AddInParameter(dbCommand, "fieldname", DbType.String, field);
            database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

            try
            {
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        return reader.GetInt32(0);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }

            return -1;
        }

        /// <summary>
        /// Same first-row, first-column pattern as GetFieldPhraseSum, filtered by both length and
        /// field. It returns -1 when there is no row or on any exception.
        /// </summary>
        public static Int32 GetFieldLengthPhraseCount(Int32 length, String field)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_get_field_length_phrase_count");
            database.AddInParameter(dbCommand, "length", DbType.String, length);
            database.AddInParameter(dbCommand, "fieldname", DbType.String, field);
            database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

            try
            {
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        return reader.GetInt32(0);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }

            return -1;
        }

        /// <summary>
        /// Takes only the field name. It returns column 0 of the first row, or -1 when there is no
        /// row or on an exception.
        /// </summary>
        public static Int32 GetFieldLengthZeroPhraseCount(String field)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_get_field_length_0_phrase_count");
            database.AddInParameter(dbCommand, "fieldname", DbType.String, field);
            database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

            try
            {
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        return reader.GetInt32(0);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }

            return -1;
        }

        /// <summary>
        /// Takes no parameters. Returns column 0 of the first row as Int32, or -1 if the procedure
        /// yields nothing or reading fails.
        /// </summary>
        public static Int32 GetMaxLength()
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_get_max_field_length");


            try
            {
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        return reader.GetInt32(0);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }

            return -1;
        }

        /// <summary>
        /// Collects column 0 of each row in the order the procedure returns them. After an
        /// exception the list holds only the rows read before it, so an empty list does not prove
        /// there are no lengths.
        /// </summary>
        public static IList<Int32> GetAllLengthList()
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_get_all_length");

            var lengthList = new List<Int32>();

            try
            {
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        lengthList.Add(reader.GetInt32(0));
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }

            return lengthList;
        }

        /// <summary>
        /// Passes the source and destination ids to the copy procedure. A true result only means no
        /// exception occurred, because no output value is checked.
        /// </summary>
        public static Boolean CopyLengthRow(Int32 sourceRowId, Int32 destRowId)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_copy_length_row");
            database.AddInParameter(dbCommand, "sourceid", DbType.Int32, sourceRowId);
            database.AddInParameter(dbCommand, "destid", DbType.Int32, destRowId);

            try
            {
                database.ExecuteNonQuery(dbCommand);

                return true;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }

            return false;
        }

        /// <summary>
        /// Builds length → count from columns 0 and 1 of each row. A repeated length makes
        /// Dictionary.Add throw. Like any other exception it is logged, and the entries read so far
        /// are returned.
        /// </summary>
        public static Dictionary<Int32, Int32> GetFieldLengthCountDic(String field)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_get_field_length_count_dic");
            database.AddInParameter(dbCommand, "fieldname", DbType.String, field);
            database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

            var dic = new Dictionary<Int32, Int32>();

            try
            {
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        dic.Add((Int32)reader.GetInt32(0), (Int32)reader.GetInt32(1));
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }
            catch (System.Exception ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException(ex);
            }
            return dic;
        }
    }
}

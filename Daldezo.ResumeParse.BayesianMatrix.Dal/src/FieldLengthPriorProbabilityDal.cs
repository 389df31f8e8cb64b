/*
 * Stores and reads per-field length prior probabilities in the BayesianMatrix database. Values go
 * in either one per stored-procedure call or, through GetTable, as one bulk copy of a table with a
 * length column followed by one Double column per field. A reader returns one field's
 * length-to-probability map as ComplexDouble values, and DeleteAllProbability runs a delete
 * procedure. Exceptions raised while a command runs are logged through LoggerHelper and returned
 * as false or as an empty or partial map.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Daldezo.ResumeParse.Common.FloatingArithmetic;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Daldezo.ResumeParse.BayesianMatrix.Dal
{
    public sealed class FieldLengthPriorProbabilityDal
    {
        private static String connectionStringName = "BayesianMatrix";

        /// <summary>
        /// Writes one length and field probability through the set procedure. Returns true only
        /// when nothing throws and the procedure's result output is true.
        /// </summary>
        public static Boolean SetFieldLengthPriorProbability(Int32 length, String field, Double probability)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_probability_set_field_length_prior_probablility");

            database.AddInParameter(dbCommand, "length", DbType.Int32, length);
            database.AddInParameter(dbCommand, "columnname", DbType.String, field);

            try
            {
                // The Decimal cast sits inside the try. NaN, infinity or a value beyond Decimal's
                // range throws OverflowException, which is logged and returned as false.
                database.AddInParameter(dbCommand, "probability", DbType.Decimal, (Decimal)probability);
                database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

                database.ExecuteNonQuery(dbCommand);

                // The output is unboxed straight to Boolean. A DBNull result makes the cast throw,
                // and the general catch returns false. A false result returns false without
                // logging.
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
        /// Pivots a field → (length → value) map into one row per length and one column per field.
        /// The rows come from the first field's keys, so an empty outer map throws at labelList[0].
        /// Every other field must also hold each of those lengths, or the lookup throws
        /// KeyNotFoundException, and lengths found only in later fields are dropped. Example:
        /// {a:{1:0.2, 2:0.3}, b:{1:0.1, 2:0.4}} gives rows (1, 0.2, 0.1) and (2, 0.3, 0.4).
        /// </summary>
        private static DataTable GetTable(Dictionary<String, Dictionary<Int32, ComplexDouble>> dictionary)
        {
            //列出字段名
            IList<String> labelList = new List<String>();
            foreach (var label in dictionary.Keys)
            {
                labelList.Add(label);
            }

            //列出序值
            IList<Int32> lengthList = new List<Int32>();
            foreach (var label in dictionary[labelList[0]].Keys)
            {
                lengthList.Add(label);
            }

            var dt = new DataTable();
            // The column order must match the destination table. No ColumnMappings are set on the
            // bulk copy, so it matches columns by position: length first, then the fields in
            // key-enumeration order.
            dt.Columns.Add("length", Type.GetType("System.Int32"));
            foreach (var label in labelList)
            {
                dt.Columns.Add(label, Type.GetType("System.Double"));
            }

            foreach (var length in lengthList)
            {
                var dr = dt.NewRow();
                dr["length"] = length;
                foreach (var label in labelList)
                {
                    dr[label] = dictionary[label][length].ToDouble();
                }

                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// Writes the whole pivoted table with one SqlBulkCopy over a plain SqlClient connection.
        /// The table is built and the connection string read before the try. An empty map, a
        /// missing length or a missing configuration entry therefore throws to the caller instead
        /// of returning false.
        /// </summary>
        public static Boolean SetFieldLengthPriorProbability2(Dictionary<String, Dictionary<Int32, ComplexDouble>> fieldLengthProbabilityDic)
        {
            var dataTable = GetTable(fieldLengthProbabilityDic);

            var connectionString = System.Configuration.ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString;

            try
            {
                using (var connection = new System.Data.SqlClient.SqlConnection(connectionString))
                {
                    connection.Open();
                    using (System.Data.SqlClient.SqlBulkCopy sqlBC = new System.Data.SqlClient.SqlBulkCopy(connection))
                    {    //指定服务器上数据表的名称       
                        sqlBC.DestinationTableName = "dbo.t_probability_prior_field_length";
                        // Gives the bulk copy up to 300 seconds, instead of SqlBulkCopy's default
                        // of 30.
                        sqlBC.BulkCopyTimeout = 300;
                        sqlBC.WriteToServer(dataTable);
                    }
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
        /// Writes a nested map one value per procedure call, reusing one Database object. The
        /// result outputs are never read, so only an exception stops the loop and returns false.
        /// Writes made before that point are not rolled back by this code.
        /// </summary>
        public static Boolean SetFieldLengthPriorProbability(Dictionary<String, Dictionary<Int32, Double>> fieldLengthProbabilityDic)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);

            try
            {
                Int32 fieldCounter = 0;

                foreach (var fieldName in fieldLengthProbabilityDic.Keys)
                {
                    Garlavik.Logging.LoggerHelper.WriteInfomation(String.Format("processing field : {0}", fieldName));
                    Dictionary<Int32, Double> lengthProbabilityDic = fieldLengthProbabilityDic[fieldName];

                    // The post-increment sends only the first field in enumeration order here.
                    // That field has every length written and gets no update call.
                    if (fieldCounter++ == 0)
                    {
                        foreach (var length in lengthProbabilityDic.Keys)
                        {
                            var dbCommand = database.GetStoredProcCommand("sp_probability_set_field_length_prior_probablility");

                            database.AddInParameter(dbCommand, "length", DbType.Int32, length);
                            database.AddInParameter(dbCommand, "columnname", DbType.String, fieldName);
                            database.AddInParameter(dbCommand, "probability", DbType.Decimal, (Decimal)lengthProbabilityDic[length]);

                            database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

                            database.ExecuteNonQuery(dbCommand);
                        }

                        continue;
                    }

                    // maxProb ends as the field's smallest probability, capped at 1.0 by its start
                    // value. Example: {3:0.2, 5:0.05, 7:0.05} gives 0.05. An empty map leaves 1.0,
                    // writes nothing, and still makes the update call.
                    Double maxProb = 1.0;

                    foreach (var probability in lengthProbabilityDic.Values)
                    {
                        maxProb = maxProb > probability ? probability : maxProb;
                    }

                    foreach (var token in lengthProbabilityDic.Keys)
                    {
                        // The comparison is strict: lengths equal to maxProb, such as 5 and 7 in
                        // the example, get no individual call. Only the update below receives that
                        // value.
                        if (lengthProbabilityDic[token] > maxProb)
                        {
                            var dbCommand = database.GetStoredProcCommand("sp_probability_set_field_length_prior_probablility");

                            database.AddInParameter(dbCommand, "length", DbType.Int32, token);
                            database.AddInParameter(dbCommand, "columnname", DbType.String, fieldName);
                            database.AddInParameter(dbCommand, "probability", DbType.Decimal, (Decimal)lengthProbabilityDic[token]);
                            database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

                            database.ExecuteNonQuery(dbCommand);
                        }
                    }

                    var cmd = database.GetStoredProcCommand("sp_probability_update_field_length_prior_probablility");

                    database.AddInParameter(cmd, "fieldname", DbType.String, fieldName);
                    database.AddInParameter(cmd, "originprobability", DbType.String, 0.0d);
                    database.AddInParameter(cmd, "probability", DbType.Decimal, (Decimal)maxProb);
                    database.AddOutParameter(cmd, "result", DbType.Boolean, 100);

                    database.ExecuteNonQuery(cmd);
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
        /// Reads column 0 as the Int32 length and column 1 as a Decimal, converted to Double and
        /// wrapped in ComplexDouble. Any exception, such as a duplicate length in Dictionary.Add or
        /// a DBNull value, is logged, and the entries read so far are returned. An empty map can
        /// therefore mean no rows or an early failure.
        /// </summary>
        public static Dictionary<Int32, ComplexDouble> GetFieldLengthPriorProbabilityDic(String field)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_get_field_length_prior_probability_dic");
            database.AddInParameter(dbCommand, "fieldname", DbType.String, field);
            database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

            var dic = new Dictionary<Int32, ComplexDouble>();

            try
            {
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        dic.Add(reader.GetInt32(0), new ComplexDouble((Double)reader.GetDecimal(1)));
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

        /// <summary>
        /// A true result means only that the procedure raised no exception.
        /// </summary>
        public static Boolean DeleteAllProbability()
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var cmd = database.GetStoredProcCommand("sp_probability_delete_field_length_prior_probability");

            try
            {
                database.ExecuteNonQuery(cmd);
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
    }
}

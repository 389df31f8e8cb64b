/*
 * Stores and reads per-field token prior probabilities in the BayesianMatrix database, with token
 * strings as keys. Values go in one per stored-procedure call from a nested field-to-token map, or
 * all at once by bulk-copying a pivoted table into dbo.t_probability_prior_field_token. One reader
 * returns a single field's token-to-probability map. Another runs a direct select on that table
 * and returns, for each token, a ComplexDouble array ordered like a caller-given list of field
 * columns. Failures raised while a command runs are logged and returned as false or an empty or
 * partial result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Daldezo.ResumeParse.Common.FloatingArithmetic;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Daldezo.ResumeParse.BayesianMatrix.Dal
{
    public sealed class FieldTokenPriorProbabilityDal
    {
        private static String connectionStringName = "BayesianMatrix";

        /// <summary>
        /// Writes one token and field probability through the set procedure. Returns true only when
        /// the call succeeds and the result output is true.
        /// </summary>
        public static Boolean SetFieldTokenPriorProbability(String token, String field, Double probability)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_probability_set_field_token_prior_probablility");

            database.AddInParameter(dbCommand, "token", DbType.String, token);
            database.AddInParameter(dbCommand, "fieldname", DbType.String, field);
            // This Decimal cast runs before the try. NaN, infinity or a value beyond Decimal's
            // range throws OverflowException straight to the caller instead of returning false.
            database.AddInParameter(dbCommand, "probability", DbType.Decimal, (Decimal)probability);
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
        /// Pivots a field → (token → value) map into one row per token, with a String token column
        /// followed by one Double column per field. The tokens come from the first field only. An
        /// empty outer map throws at labelList[0], and a later field lacking one of those tokens
        /// throws KeyNotFoundException. Example: {a:{"x":0.2}, b:{"x":0.7}} gives one row ("x",
        /// 0.2, 0.7).
        /// </summary>
        private static DataTable GetTable(Dictionary<String, Dictionary<String, ComplexDouble>> dictionary)
        {
            //列出字段名
            IList<String> labelList = new List<String>();
            foreach (var label in dictionary.Keys)
            {
                labelList.Add(label);
            }

            //列出token值
            IList<String> tokenList = new List<String>();
            foreach (var label in dictionary[labelList[0]].Keys)
            {
                tokenList.Add(label);
            }


            var dt = new DataTable();
            // The bulk copy sets no column mappings, so columns are matched by position. The token
            // column, then the fields in key order, must line up with the destination table.
            dt.Columns.Add("token", Type.GetType("System.String"));
            foreach (var label in labelList)
            {
                dt.Columns.Add(label, Type.GetType("System.Double"));
            }

            foreach (var token in tokenList)
            {
                var dr = dt.NewRow();
                dr["token"] = token;
                foreach (var label in labelList)
                {
                    dr[label] = dictionary[label][token].ToDouble();
                }

                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// Bulk-copies the pivoted table in one operation with a 300-second timeout. GetTable and
        /// the connection-string lookup run before the try. Their exceptions, including a missing
        /// configuration entry, reach the caller rather than becoming false.
        /// </summary>
        public static Boolean SetFieldTokenPriorProbability2(Dictionary<String, Dictionary<String, ComplexDouble>> fieldTokenProbabilityDic)
        {
            var dataTable = GetTable(fieldTokenProbabilityDic);

            var connectionString = System.Configuration.ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString;

            try
            {
                using (var connection = new System.Data.SqlClient.SqlConnection(connectionString))
                {
                    connection.Open();
                    using (System.Data.SqlClient.SqlBulkCopy sqlBC = new System.Data.SqlClient.SqlBulkCopy(connection))
                    {    //指定服务器上数据表的名称       
                        sqlBC.DestinationTableName = "dbo.t_probability_prior_field_token";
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
        /// Writes a nested map one procedure call per value through one Database object. The result
        /// outputs are not read, so only an exception ends the loop and returns false. Values
        /// already written stay as they are in this code.
        /// </summary>
        public static Boolean SetFieldTokenPriorProbability(Dictionary<String, Dictionary<String, Double>> fieldTokenProbabilityDic)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);

            try
            {
                Int32 fieldCounter = 0;

                foreach (var fieldName in fieldTokenProbabilityDic.Keys)
                {
                    Garlavik.Logging.LoggerHelper.WriteInfomation(String.Format("processing field : {0}", fieldName));
                    Dictionary<String, Double> tokenProbabilityDic = fieldTokenProbabilityDic[fieldName];

                    // Only the first field enumerated enters this branch. Every one of its tokens
                    // is written, and the update call is skipped.
                    if (fieldCounter++ == 0)
                    {
                        foreach (var token in tokenProbabilityDic.Keys)
                        {
                            var dbCommand = database.GetStoredProcCommand("sp_probability_set_field_token_prior_probablility");

                            database.AddInParameter(dbCommand, "token", DbType.String, token);
                            database.AddInParameter(dbCommand, "fieldname", DbType.String, fieldName);
                            database.AddInParameter(dbCommand, "probability", DbType.Decimal, (Decimal)tokenProbabilityDic[token]);

                            database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

                            database.ExecuteNonQuery(dbCommand);
                        }

                        continue;
                    }

                    // maxProb ends as the field's smallest probability, never above its start
                    // value of 1.0. Example: {"x":0.3, "y":0.01} gives 0.01, so only "x" is
                    // written individually. An empty map leaves 1.0, writes nothing, and still
                    // calls the update.
                    Double maxProb = 1.0;

                    foreach (var probability in tokenProbabilityDic.Values)
                    {
                        maxProb = maxProb > probability ? probability : maxProb;
                    }

                    foreach (var token in tokenProbabilityDic.Keys)
                    {
                        // Strictly greater: tokens whose value equals maxProb get no individual
                        // call. Only the update procedure below receives that value.
                        if (tokenProbabilityDic[token] > maxProb)
                        {
                            var dbCommand = database.GetStoredProcCommand("sp_probability_set_field_token_prior_probablility");

                            database.AddInParameter(dbCommand, "token", DbType.String, token);
                            database.AddInParameter(dbCommand, "fieldname", DbType.String, fieldName);
                            database.AddInParameter(dbCommand, "probability", DbType.Decimal, (Decimal)tokenProbabilityDic[token]);
                            database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

                            database.ExecuteNonQuery(dbCommand);
                        }
                    }

                    var cmd = database.GetStoredProcCommand("sp_probability_update_field_token_prior_probablility");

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
        /// Reads column 0 as the token string and column 1 as a Decimal converted to Double. A
        /// duplicate token, a DBNull value or any other exception is logged. The entries read so
        /// far are returned, so an empty map may hide a failure.
        /// </summary>
        public static Dictionary<String, ComplexDouble> GetFieldTokenPriorProbabilityDic(String field)
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var dbCommand = database.GetStoredProcCommand("sp_get_field_token_prior_probability_dic");
            database.AddInParameter(dbCommand, "fieldname", DbType.String, field);
            database.AddOutParameter(dbCommand, "result", DbType.Boolean, 100);

            var dic = new Dictionary<String, ComplexDouble>();

            try
            {
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        dic.Add(reader.GetString(0), new ComplexDouble((Double)reader.GetDecimal(1)));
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
        /// Returns true only if the delete procedure raised no exception.
        /// </summary>
        public static Boolean DeleteAllProbability()
        {
            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            var cmd = database.GetStoredProcCommand("sp_probability_delete_field_token_prior_probability");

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

        /// <summary>
        /// Reads every row of the token table and maps column 0, the token, to an array with one
        /// entry per name in allFieldList, in that list's order. Example: allFieldList ["a", "b"]
        /// and a row ("x", 0.3, 0.01) give dic["x"] = [0.3, 0.01]. A null allFieldList or an empty
        /// result set gives an empty map.
        /// </summary>
        public static Dictionary<String, ComplexDouble[]> GetAllFieldTokenpriorProbabilityDic(List<String> allFieldList)
        {

            var database = DatabaseFactory.CreateDatabase(connectionStringName);
            // Field values are read by column name. The token is read by position 0, so the
            // table's token column must come first.
            var dbCommand = database.GetSqlStringCommand("select * from [dbo].[t_probability_prior_field_token]");

            var dic = new Dictionary<String, ComplexDouble[]>();

            try
            {
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        ComplexDouble[] cds = new ComplexDouble[allFieldList.Count];
                        for (int index = 0; index < allFieldList.Count; index++)
                        {
                            // The value is first unboxed as decimal, so each listed column must be
                            // a decimal type and non-null. A DBNull value, another column type or
                            // a name missing from the result set throws. The exception is logged
                            // and only the tokens read before it are returned.
                            cds[index] = new ComplexDouble((Double)(decimal)reader[allFieldList[index]]);
                        }

                        // A token repeated in the table makes Dictionary.Add throw. Reading stops
                        // there with the same partial result.
                        dic.Add(reader.GetString(0), cds);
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

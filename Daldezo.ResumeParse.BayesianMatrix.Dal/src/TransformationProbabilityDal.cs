/*
 * Persists and loads two sets of probabilities in the "BayesianMatrix" database: the
 * field-to-field transformation matrix and each field's initial appearance probability. The matrix
 * is pivoted into a DataTable with one row per target field and one column per source field, then
 * written with a single bulk copy. Reading it back selects the whole table and pivots it back into
 * the same source→target→value shape. Initial appearance probabilities are written one field at a
 * time through a stored procedure and read with a plain select. Errors inside the try blocks are
 * logged by message only; writers then return false and readers return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Garlavik.Logging;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Configuration;

namespace Daldezo.ResumeParse.BayesianMatrix.Dal
{
    public sealed class TransformationProbabilityDal
    {
        private static string connectionStringName = "BayesianMatrix";

        /// <summary>
        /// Replaces nothing; it appends the pivoted matrix to dbo.t_transformation_probability.
        /// GetTable runs outside the try block, so its exceptions reach the caller. With no
        /// ColumnMappings, columns match by position, so the table's column order must follow the
        /// outer dictionary's enumeration order.
        /// </summary>
        public static bool SetFieldTransformationProbability(Dictionary<string, Dictionary<string, double>> fieldTranformationProbabilityDic)
        {
            DataTable table = GetTable(fieldTranformationProbabilityDic);

            string connString = ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString;

            try
            {
                using (SqlConnection conn = new SqlConnection(connString))
                {
                    conn.Open();
                    using (SqlBulkCopy copy = new SqlBulkCopy(conn))
                    {
                        copy.DestinationTableName = "dbo.t_transformation_probability";
                        // The timeout is 300 seconds.
                        copy.BulkCopyTimeout = 300;
                        copy.WriteToServer(table);
                    }
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
                return false;
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pivots source→target→value into rows of targets. There is a leading "field" column
        /// holding the target name and one double column per source, in the outer dictionary's
        /// unsorted enumeration order. Targets come from the first source's inner keys, so every
        /// other source must contain each of them or KeyNotFoundException is thrown. An empty
        /// dictionary throws at fromFieldList[0]. Example: {A:{X:0.1,Y:0.9}, B:{X:0.4,Y:0.6}} gives
        /// row X = 0.1, 0.4 and row Y = 0.9, 0.6.
        /// </summary>
        private static DataTable GetTable(Dictionary<string, Dictionary<string, double>> dictionary)
        {
            IList<string> fromFieldList = new List<string>();
            foreach (string field in dictionary.Keys)
            {
                fromFieldList.Add(field);
            }

            IList<string> toFieldList = new List<string>();
            foreach (string field in dictionary[fromFieldList[0]].Keys)
            {
                toFieldList.Add(field);
            }

            DataTable table = new DataTable();

            table.Columns.Add("field", Type.GetType("System.String"));

            foreach (string field in fromFieldList)
            {
                table.Columns.Add(field, Type.GetType("System.Double"));
            }


            foreach (string field in toFieldList)
            {
                DataRow row = table.NewRow();
                row["field"] = field;

                foreach (string field2 in fromFieldList)
                {
                    row[field2] = dictionary[field2][field];
                }

                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Rebuilds the matrix, with the column name as the outer (source) key and the row's
        /// "field" value as the inner (target) key, which is the inverse of GetTable. Every
        /// non-"field" value must unbox as decimal; otherwise the cast throws and the method
        /// returns null, never a partial result. An empty table gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, Dictionary<string, double>> GetTransformationProbability()
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            string cmdText = @"select * from t_transformation_probability";
            DbCommand cmd = database.GetSqlStringCommand(cmdText);

            try
            {
                DataTable table = database.ExecuteDataSet(cmd).Tables[0];

                Dictionary<string, Dictionary<string, double>> dictionary = new Dictionary<string,Dictionary<string,double>>();

                foreach (DataRow row in table.Rows)
                {
                    foreach (DataColumn column in table.Columns)
                    {
                        if (column.ColumnName == "field")
                            continue;

                        Dictionary<string, double> probability;

                        if (!dictionary.ContainsKey(column.ColumnName))
                        {
                            probability = new Dictionary<string, double>();
                            dictionary.Add(column.ColumnName, probability);
                        }

                        // After the optional Add, this fetches the inner dictionary for both new
                        // and existing columns, so one lookup path serves both cases.
                        dictionary.TryGetValue(column.ColumnName, out probability);

                        probability[(string)row["field"]] = (double)(decimal)row[column.ColumnName];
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
        /// Writes one field's initial probability. Unlike the posterior writes, it binds the value
        /// as DbType.Double without a decimal conversion. A DBNull result makes the bool cast
        /// throw, and the catch turns that into false.
        /// </summary>
        public static bool SetFieldInitialAppearanceProbability(string field, double probability)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd = database.GetStoredProcCommand("sp_probability_set_field_initial_appearance_probablility");

            database.AddInParameter(cmd, "fieldname", DbType.String, field);
            database.AddInParameter(cmd, "probability", DbType.Double, probability);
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
        /// Reads every row into field→probability. A repeated field keeps the last row's value
        /// because the indexer overwrites. The probability column must unbox as decimal, or null is
        /// returned.
        /// </summary>
        public static Dictionary<string, double> GetFieldInitialAppearanceProbability()
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            string cmdText = "select * from t_transformation_field_initial_appearance_probability";
            DbCommand cmd = database.GetSqlStringCommand(cmdText);

            try
            {
                DataTable table = database.ExecuteDataSet(cmd).Tables[0];

                Dictionary<string, double> dictionary = new Dictionary<string, double>();

                foreach (DataRow row in table.Rows)
                {
                    dictionary[(string)row["field"]] = (double)(decimal)row["probability"];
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

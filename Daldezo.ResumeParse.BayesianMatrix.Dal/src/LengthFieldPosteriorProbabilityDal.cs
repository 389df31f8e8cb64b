/*
 * Stores and loads posterior probabilities indexed by length and field. Writes go through a stored
 * procedure one cell at a time, either for a single value or for a nested dictionary keyed by
 * field and then length. Alternatively, a field-by-length dictionary is pivoted into a DataTable
 * with "length" plus one column per field and bulk-copied into
 * t_probability_posterior_length_field in one pass. Reading selects the length column and one
 * field column from that table over a SQLite connection opened from the same configured connection
 * string. Writers report exceptions as false, and the reader reports them as an empty or partial
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Configuration;
using System.Data.Common;
using System.Data;
using System.Data.SqlClient;
using Garlavik.Logging;
using System.Data.SQLite;
using Daldezo.ResumeParse.Common.FloatingArithmetic;

namespace Daldezo.ResumeParse.BayesianMatrix.Dal
{
    public sealed class LengthFieldPosteriorProbabilityDal
    {
        private static string connectionStringName = "BayesianMatrix";

        /// <summary>
        /// Writes one (length, field) probability, sending length as a string and converting the
        /// double to decimal. A NaN or out-of-range double fails that conversion and returns false.
        /// A false result output also returns false, but without logging.
        /// </summary>
        public static bool SetLengthFieldPosteriorProbability(int length, string field, double probability)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand comd = db.GetStoredProcCommand("sp_probability_set_length_field_posterior_probablility");
            db.AddInParameter(comd, "length", DbType.String, length);
            db.AddInParameter(comd, "fieldname", DbType.String, field);
            db.AddInParameter(comd, "probability", DbType.Decimal, (decimal)probability);
            db.AddOutParameter(comd, "result", DbType.Boolean, 100);
            try
            {
                db.ExecuteNonQuery(comd);
                if (!(bool)db.GetParameterValue(comd, "result"))
                {
                    return false;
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
        /// Pivots the nested dictionary into rows of (length, one value per field). Row lengths
        /// come from the first field's keys only, so every other field needs an entry for each of
        /// those lengths or the indexer throws KeyNotFoundException. An empty dictionary throws at
        /// fields[0]. For example, {"name": {1: 0.2, 2: 0.4}, "phone": {1: 0.1, 2: 0.3}} gives rows
        /// (1, 0.2, 0.1) and (2, 0.4, 0.3).
        /// </summary>
        private static System.Data.DataTable GetTable(Dictionary<string, Dictionary<int, ComplexDouble>> dictionary)
        {
            #region

            IList<string> fields = new List<string>();
            foreach(string field in dictionary.Keys)
            {
                fields.Add(field);
            }

            IList<int> maxLengthList = new List<int>();
            foreach (int maxLength in dictionary[fields[0]].Keys)
            {
                maxLengthList.Add(maxLength);
            }

            System.Data.DataTable dt = new System.Data.DataTable();
            // Columns are ordered with length first, then fields in key order. The bulk copy below
            // sets no column mappings, so it maps by position and this order must match the
            // destination table.
            dt.Columns.Add("length", System.Type.GetType("System.Int32"));
            foreach(string field in fields)
            {
                dt.Columns.Add(field, System.Type.GetType("System.Double"));
            }
            foreach(int length in maxLengthList)
            {
                System.Data.DataRow dr = dt.NewRow();
                dr["length"] = length;
                foreach (string field in fields)
                {
                    dr[field] = dictionary[field][length].ToDouble();
                }
                dt.Rows.Add(dr);
            }
            #endregion
            return dt;
        }

       
        /// <summary>
        /// Bulk-loads the whole pivoted table in one round trip, instead of making one procedure
        /// call per cell. GetTable runs before the try, so its exceptions reach the caller rather
        /// than producing false. Rows are appended, and nothing in this method clears existing
        /// rows.
        /// </summary>
        public static bool SetLengthFieldPosteriorProbability2(Dictionary<string, Dictionary<int, ComplexDouble>> lengthFieldProbabilityDic)
        {
            System.Data.DataTable dt = GetTable(lengthFieldProbabilityDic);
            string connStr = ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString;
            try
            {
                using (SqlConnection conn = new SqlConnection(connStr))
                {
                    conn.Open();

                    using (SqlBulkCopy bcp = new SqlBulkCopy(conn))
                    {
                        bcp.DestinationTableName = "dbo.t_probability_posterior_length_field";
                        // Allows the copy up to 300 seconds before it times out.
                        bcp.BulkCopyTimeout = 300;
                        bcp.WriteToServer(dt);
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
        /// Writes the nested dictionary through stored procedures on one Database. The first field
        /// enumerated gets every length written. Each later field gets only the lengths whose value
        /// is above that field's smallest value, followed by one update call. Any exception stops
        /// the loop and returns false, and calls already made are not undone here.
        /// </summary>
        public static bool SetLengthFieldPosteriorProbability(Dictionary<string, Dictionary<int, double>> lengthFieldProbabilityDic)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            try
            {
                int mainTableCount = 0;
                foreach (string key in lengthFieldProbabilityDic.Keys)
                {
                    LoggerHelper.WriteInfomation(string.Format("processing field : {0}",key));
                    Dictionary<int, double> subLenthField = lengthFieldProbabilityDic[key];

                    // The post-increment makes this branch true only for the first key in the
                    // dictionary's enumeration order.
                    if (mainTableCount++ == 0)
                    {
                        foreach (int length in subLenthField.Keys)
                        {
                            DbCommand comd = db.GetStoredProcCommand("sp_probability_set_length_field_posterior_probablility");
                            db.AddInParameter(comd, "length", DbType.String, length);
                            db.AddInParameter(comd, "fieldname", DbType.String, key);
                            db.AddInParameter(comd, "probability", DbType.Decimal, (decimal)subLenthField[length]);
                            db.AddOutParameter(comd, "result", DbType.Boolean, 100);
                            db.ExecuteNonQuery(comd);
                        }
                    }
                    else
                    { 
                        // max ends as the smallest probability of the field, capped at 1.0. For
                        // {1: 0.2, 2: 0.5, 3: 0.2} it becomes 0.2, so only length 2 is inserted
                        // below.
                        double max = 1.0;
                        foreach (double probability in subLenthField.Values)
                        {
                            max = max > probability ? probability : max;
                        }

                        foreach (int length in subLenthField.Keys)
                        {
                            if (subLenthField[length] > max)
                            {

                                DbCommand comd = db.GetStoredProcCommand("sp_probability_set_length_field_posterior_probablility");
                                db.AddInParameter(comd, "length", DbType.String, length);
                                db.AddInParameter(comd, "fieldname", DbType.String, key);
                                db.AddInParameter(comd, "probability", DbType.Decimal, (decimal)subLenthField[length]);
                                db.AddOutParameter(comd, "result", DbType.Boolean, 100);
                                db.ExecuteNonQuery(comd);
                            }
                        }
                        // Runs once per later field, after its inserts, with 0.0 as
                        // originprobability and the smallest value found above as probability.
                        DbCommand updatecomd = db.GetStoredProcCommand("sp_probability_update_length_field_posterior_probablility");
                        db.AddInParameter(updatecomd, "fieldname", DbType.String, key);
                        db.AddInParameter(updatecomd, "originprobability", DbType.String, 0.0);//origin probability
                        db.AddInParameter(updatecomd, "probability", DbType.Decimal, (decimal)max);
                        db.AddOutParameter(updatecomd, "result", DbType.Boolean, 100);
                        db.ExecuteNonQuery(updatecomd);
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
        /// Returns a length-to-probability map for one field. The field name is spliced into the
        /// query's column list, so it must consist only of word characters; otherwise the method
        /// logs and returns an empty dictionary.
        /// </summary>
        public static Dictionary<int, ComplexDouble> GetLengthFieldPosteriorProbabilityDic(string field)
        {
            if (field == null || !Regex.IsMatch(field, @"^\w+$"))
            {
                LoggerHelper.WriteInfomation("invalid field name");
                return new Dictionary<int, ComplexDouble>();
            }
            string connStr = ConfigurationManager.ConnectionStrings["BayesianMatrix"].ConnectionString;
            // The connection is opened outside the try, so a bad connection string or a failed
            // open throws to the caller. The finally below closes and disposes it after the read.
            SQLiteConnection conn = new SQLiteConnection(connStr);
            conn.Open();
            SQLiteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "select length," + field + "  from t_probability_posterior_length_field";
            Dictionary<int, ComplexDouble> retDic = new Dictionary<int, ComplexDouble>();
            try
            {
                using (SQLiteDataReader myReader = cmd.ExecuteReader())
                    {
                        while (myReader.Read())
                        {
                            // The value column is read as decimal and converted to double. A null
                            // value or a repeated length throws, and the dictionary then holds
                            // only the rows read before it.
                            retDic.Add(myReader.GetInt32(0), new ComplexDouble((double)myReader.GetDecimal(1)));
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
            finally
            {
                conn.Close();
                conn.Dispose();
            }
            return retDic;
        }

        /// <summary>
        /// Clears the stored probabilities through a stored procedure, returning true only when the
        /// call completes without an exception.
        /// </summary>
        public static bool DeleteAllProbability()
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd = db.GetStoredProcCommand("sp_probability_delete_field_length_posterior_probability");

            try
            {
                db.ExecuteNonQuery(cmd);
                return true;
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
            }

            return false;
        }  
    }
}

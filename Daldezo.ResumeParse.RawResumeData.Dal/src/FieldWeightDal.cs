/*
 * Reads and writes rows of the t_field_weight table, where each row pairs a FileName key with a
 * new and an old weight. GetWeightList opens a SQLite connection from the configured connection
 * string and turns the rows into a dictionary. AddWeight inserts one row through the Enterprise
 * Library database factory. Both use the connection string named ResumeAnalyseResearch.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Daldezo.ResumeParse.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Sql;
using System.Data.Common;
using System.Configuration;

namespace Daldezo.ResumeParse.RawResumeData.Dal {
    public sealed class FieldWeightDal {
        /// <summary>
        /// Only AddWeight reads this; GetWeightList names the same connection string directly.
        /// </summary>
        private static string connectionStringName = @"ResumeAnalyseResearch";
        public static Dictionary<string, List<double>> GetWeightList() {
            Dictionary<string, List<double>> tist = new Dictionary<string, List<double>>();

            SQLiteConnection conn = new SQLiteConnection(ConfigurationManager.ConnectionStrings["ResumeAnalyseResearch"].ConnectionString);

            conn.Open();

            SQLiteCommand Command = conn.CreateCommand();
            Command.CommandText = " select * from t_field_weight  ";
            try {
                using (SQLiteDataReader dr = Command.ExecuteReader()) {
                    while (dr.Read()) {
                        string fileName = ReaderHelper.GetString(dr, "FileName");
                        if (!string.IsNullOrEmpty(fileName)) {
                            // When FileName repeats, the first row read is kept and later rows are
                            // skipped.
                            if (!tist.ContainsKey(fileName)) {
                                List<double> weight = new List<double>();
                                double wnew = 0, wold = 0;
                                // If parsing fails, TryParse sets the value to 0, so a weight
                                // stored as "abc" comes back as 0.
                                double.TryParse(ReaderHelper.GetString(dr, "weight_new"), out wnew);
                                double.TryParse(ReaderHelper.GetString(dr, "weight_old"), out wold);
                                // Index 0 of each list holds the new weight and index 1 holds the
                                // old weight.
                                weight.Add(wnew);
                                weight.Add(wold);
                                tist.Add(fileName, weight);
                            }

                        }

                    }
                }

            } catch (System.Exception ex) {

                throw ex;
            } finally {
                // Runs whether reading succeeds or rethrows.
                conn.Close();
                conn.Dispose();
            }
            return tist;
        }

        public static bool AddWeight(string fieldname, string doublenew, string doubleold) {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand dbCommand = db.GetSqlStringCommand("insert into t_field_weight (FileName, weight_new, weight_old) values (@filename, @weight_new, @weight_old)");
            db.AddInParameter(dbCommand, "@filename", DbType.String, fieldname);
            // Weights are stored as the given strings; GetWeightList parses them back to double.
            db.AddInParameter(dbCommand, "@weight_new", DbType.String, doublenew);
            db.AddInParameter(dbCommand, "@weight_old", DbType.String, doubleold);
            // Returns true only when the insert reports at least one affected row, so a
            // command that reports no row count gives false.
            if (db.ExecuteNonQuery(dbCommand) > 0) {
                return true;
            } else
                return false;
        }




    }
}

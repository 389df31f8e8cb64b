/*
 * Reads a whole table by name and pivots it into a nested dictionary of doubles, with each
 * non-"field" column as the outer key and each row's field value as the inner key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Garlavik.Logging;

namespace Daldezo.ResumeParse.BayesianMatrix.Dal
{
    public sealed class SubTransformationProbabilityDal
    {
        private static string connectionStringName = "BayesianMatrix";

        public static Dictionary<string, Dictionary<string,double>> GetTransformationProbability(string subTableName)
        {
            // The table name is spliced into the SQL, so it is limited to word characters, dots
            // and brackets, e.g. dbo.[t_name]. Null or any other name returns null.
            if (subTableName == null || !Regex.IsMatch(subTableName, @"^[\w\.\[\]]+$"))
            {
                LoggerHelper.WriteInfomation("invalid table name");
                return null;
            }
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            string sql = "select * from " + subTableName;
            DbCommand cmd = db.GetSqlStringCommand(sql);

            try
            {
                DataTable dt = db.ExecuteDataSet(cmd).Tables[0];
                Dictionary<string, Dictionary<string, double>> mergedDic = new Dictionary<string, Dictionary<string, double>>();
                // For example, a row with field "name", a = 0.3 and b = 0.7 sets
                // mergedDic["a"]["name"] = 0.3 and mergedDic["b"]["name"] = 0.7.
                foreach (DataRow dr in dt.Rows)
                {
                    foreach (DataColumn dc in dt.Columns)
                    {
                        if (dc.ColumnName != "field")
                        {
                            Dictionary<string, double> dic;
                            if (!mergedDic.ContainsKey(dc.ColumnName))
                            {
                                dic = new Dictionary<string, double>();
                                mergedDic.Add(dc.ColumnName, dic);
                            }
                            mergedDic.TryGetValue(dc.ColumnName, out dic);
                            // Values must be stored as decimal; a null or another type throws, and
                            // the whole call then returns null. A repeated field value overwrites
                            // the earlier one.
                            dic[(string)dr["field"]] = (double)(decimal)dr[dc.ColumnName];
                        }
                    }
                }
                return mergedDic;
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteInfomation(ex.Message);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteInfomation(ex.Message);
            }
            // Null, rather than an empty dictionary, signals an invalid name or any failure.
            return null;
        }
    }
}

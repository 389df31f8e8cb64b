/*
 * Builds SQL for one page of a query using ROW_NUMBER, and either runs it through an Enterprise
 * Library Database or just returns the text. It also reads typed output parameter values. The
 * caller supplies the select, from, condition and order clauses as raw SQL fragments with their
 * keywords included, and these are pasted into the statements as they are.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace Garlavik.Dal
{
    public static class DatabaseExtensions
    {
        public static IDataReader ExecutePageSql(this Database db, DbParameter[] dbParams, String selectClause, String fromClause, String conditionClause, String orderClause, int pageSize, int pageIndex,out int rowCount)
        {

            string countSql = string.Format(@"select count(1) 
 {0} 
 {1}", fromClause, conditionClause);
            string selectDataSql = string.Format(@"{0} , ROW_NUMBER() over(order by {1}) as Rn 
 {2} 
 {3}", selectClause, orderClause, fromClause, conditionClause );

            // pageIndex is 1-based. With pageSize 10, pageIndex 3 gives rows 21 to 30 inclusive,
            // and pageIndex 1 gives rows 1 to 10.
            string dataSql = string.Format(@"select * from ({0}) temp where rn between {1} and {2}", selectDataSql,
                                           ((pageIndex - 1) * pageSize + 1), (pageIndex * pageSize));

            //求总行数
            DbCommand cmd = db.GetSqlStringCommand(countSql);
            // The same parameters are added to each command by name, type and value, so each
            // command gets parameter objects of its own.
            foreach (var param in dbParams)
            {
                db.AddInParameter(cmd, param.ParameterName, param.DbType, param.Value);
            }
            // The count runs first, so rowCount is set before the page reader is returned. The
            // caller owns that reader and must dispose it.
            rowCount = int.Parse(db.ExecuteScalar(cmd).ToString());
            //求分页数据
            cmd = db.GetSqlStringCommand(dataSql);
            foreach (var param in dbParams)
            {
                db.AddInParameter(cmd, param.ParameterName, param.DbType, param.Value);
            }
            return db.ExecuteReader(cmd);
        }

        public static string[] CreateExecutePageSql(this Database db, DbParameter[] dbParams, String selectClause, String fromClause, String conditionClause, String orderClause, int pageSize, int pageIndex)
        {

            string countSql = string.Format(@"select count(1) 
 {0} 
 {1}", fromClause, conditionClause);
            string selectDataSql = string.Format(@"{0} , ROW_NUMBER() over(order by {1}) as Rn 
 {2} 
 {3}", selectClause, orderClause, fromClause, conditionClause);

            string dataSql = string.Format(@"select * from ({0}) temp where rn between {1} and {2}", selectDataSql,
                                           ((pageIndex - 1) * pageSize + 1), (pageIndex * pageSize));

            // Index 0 holds the count query and index 1 the page query.
            return new string[] { countSql, dataSql };
        }

        public static T GetParameterValue<T>(this Database db,DbCommand command, string name)where T:struct
        {
            object result = db.GetParameterValue(command, name);
            // An output parameter holding DBNull gives default(T), such as 0 for int. Otherwise
            // the value is unboxed, so T must match the stored type exactly or the cast throws.
            if (result == DBNull.Value)
            {
                return default(T);
            }
            return (T)result;
        }


    }
}

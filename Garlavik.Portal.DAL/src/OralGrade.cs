/*
 * Loads every row of t_OralGrade from the default Enterprise Library database as oral grade model
 * objects.
 */
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Garlavik.Portal.DAL
{
    /// <summary>
    /// 口语等级
    /// </summary>
    public class OralGrade
    {
        /// <summary>
        /// 获取所有口语等级
        /// </summary>
        public List<Garlavik.Portal.Model.OralGrade> GetList()
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sql = "SELECT id,name FROM t_OralGrade";
            var dbc = db.GetSqlStringCommand(sql);
            List<Garlavik.Portal.Model.OralGrade> result = new List<Garlavik.Portal.Model.OralGrade>();
            using (var reader = db.ExecuteReader(dbc))
            {
                while (reader.Read())
                {
                    // Columns are read by position, so they must stay in the SELECT's order, id as
                    // an int and name as a string. A NULL name makes GetString throw.
                    result.Add(new Garlavik.Portal.Model.OralGrade
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1)
                    });
                }
            }
            return result;
        }
    }
}

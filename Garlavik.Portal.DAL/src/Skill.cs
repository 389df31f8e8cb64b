/*
 * Loads every row of t_skill from the default Enterprise Library database as Skill model objects,
 * in the order the reader returns them.
 */
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Garlavik.Portal.DAL
{
    /// <summary>
    /// 技能
    /// </summary>
    public class Skill
    {
        /// <summary>
        /// 获取所有技能
        /// </summary>
        public List<Garlavik.Portal.Model.Skill> GetList()
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sql = "SELECT id,name FROM t_skill";
            var dbc = db.GetSqlStringCommand(sql);
            List<Garlavik.Portal.Model.Skill> result = new List<Garlavik.Portal.Model.Skill>();
            using (var reader = db.ExecuteReader(dbc))
            {
                while (reader.Read())
                {
                    // Ordinals 0 and 1 follow the SELECT's id, name order.
                    result.Add(new Garlavik.Portal.Model.Skill
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1)
                    });
                }
            }
            // An empty table gives an empty list, never null.
            return result;
        }
    }
}

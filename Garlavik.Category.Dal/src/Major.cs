/*
 * Loads every row of t_major through the DatabaseHelper database and maps it to a Model.Major with
 * its level and parent id, so callers get the whole hierarchy in one flat list.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    /// <summary>
    /// 专业类别
    /// </summary>
    public static class Major
    {
        /// <summary>
        /// 获取本科专业列表
        /// </summary>
        public static IEnumerable<Model.Major> GetMajors()
        {
            var majors = new List<Model.Major>();

            using (var reader = DatabaseHelper.GetDatabase().ExecuteReader(CommandType.Text, "SELECT id,name,name_en,level,parent_id FROM t_major"))
            {
                while (reader.Read())
                {
                    // The list is flat: the tree is only implied by level and parent_id, read at
                    // positions 3 and 4.
                    var e = new Model.Major
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                        Level = reader.GetInt16(3),
                        ParentId = reader.GetInt32(4),
                    };

                    majors.Add(e);
                }
            }

            return majors;
        }
    }
}

/*
 * Reads universities through the DatabaseHelper database as Model.University objects: all of them,
 * those in one area, or those in one group. The three methods share the same four-column mapping
 * of id, name, English name and area id, and each reads its rows into a list before the reader is
 * disposed. The group query reaches universities through the t_university_group_item link table
 * rather than through a column on the university row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    /// <summary>
    /// 大学
    /// </summary>
    public static class University
    {
        /// <summary>
        /// 获取本科大学列表
        /// </summary>
        public static IEnumerable<Model.University> GetUniversities()
        {
            var universities = new List<Model.University>();

            using (var reader = DatabaseHelper.GetDatabase().ExecuteReader(CommandType.Text, "SELECT id,name,name_en,area_id FROM t_university"))
            {
                while (reader.Read())
                {
                    // Columns are read by position, so the SELECT lists in all three methods must
                    // keep id, name, name_en, area_id in this order.
                    var e = new Model.University
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                        AreaId = reader.GetInt32(3),
                    };

                    universities.Add(e);
                }
            }

            return universities;
        }

        /// <summary>
        /// 获取大学列表
        /// </summary>
        public static IEnumerable<Model.University> GetUniversities(int areaId)
        {
            // Zero passes the check; only negative area ids are rejected, before any database
            // work.
            if (areaId < 0)
            {
                throw new ArgumentOutOfRangeException("areaId");
            }

            var universities = new List<Model.University>();

            var db = DatabaseHelper.GetDatabase();

            var cmd = db.GetSqlStringCommand("SELECT id,name,name_en,area_id FROM t_university WHERE area_id=@area_id");
            db.AddInParameter(cmd, "@area_id", DbType.Int32,  areaId);

            using (var reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    var e = new Model.University
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                        AreaId = reader.GetInt32(3),
                    };

                    universities.Add(e);
                }
            }

            return universities;
        }

        /// <summary>
        /// 获取某个组的大学列表
        /// </summary>
        /// <param name="groupId">组ID</param>
        public static IEnumerable<Model.University> GetUniversitiesByGroup(int groupId)
        {
            // Negative group ids throw ArgumentOutOfRangeException; a group with no items returns
            // an empty list.
            if (groupId < 0)
            {
                throw new ArgumentOutOfRangeException("groupId");
            }

            var universities = new List<Model.University>();

            var db = DatabaseHelper.GetDatabase();

            // The inner join keeps only universities that have a link row for the group; with no
            // DISTINCT, a university linked to the same group twice appears twice.
            var cmd = db.GetSqlStringCommand("select a.id,a.name,a.name_en,a.area_id from t_university a inner join t_university_group_item b on a.id = b.university_id where b.group_id = @group_id");
            db.AddInParameter(cmd, "@group_id", DbType.Int32, groupId);

            using (var reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    var e = new Model.University
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                        AreaId = reader.GetInt32(3),
                    };

                    universities.Add(e);
                }
            }

            return universities;
        }


    }
}

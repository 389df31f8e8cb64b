/*
 * Reads area rows from the category database and maps each one to a Model.Area: all rows, the rows
 * of one level, the children of one parent, or the two- and three-level subtrees under a root row.
 * Most methods build their own SQLite connection from the category connection string and let
 * CommandBehavior.CloseConnection close it when the reader is disposed. GetChineseAreas instead
 * goes through DatabaseHelper's Enterprise Library Database. GetChina loads the row with id 41
 * once and caches it in a static field guarded by a lock, and GetChineseAreas takes that cached
 * row's Id as its root. Every query is copied into a list, so results stay usable after the
 * connection closes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Diagnostics;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    public static class Area
    {
        /// <summary>
        /// 获取地区列表
        /// </summary>
        public static IEnumerable<Model.Area> GetAreas()
        {
            var areas = new List<Model.Area>();

            // The command is not disposed here; the reader closes the connection when it is
            // disposed.
            var connection = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString);
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = "SELECT id,code,name,name_en,level,parent_id FROM t_area";
            using (var reader = command.ExecuteReader(CommandBehavior.CloseConnection))
            {
                while (reader.Read())
                {
                    // Columns are read by position, so ordinals 0 to 5 must stay in step with the
                    // SELECT list above; a NULL in any of them makes the typed getter throw
                    // instead of yielding a default.
                    var area = new Model.Area
                    {
                        Id = reader.GetInt32(0),
                        Code = reader.GetString(1),
                        Name = reader.GetString(2),
                        NameEn = reader.GetString(3),
                        Level = reader.GetInt16(4),
                        ParentId = reader.GetInt32(5),
                    };

                    areas.Add(area);
                }
            }

            // An empty table yields an empty list, never null.
            return areas;
        }

        /// <summary>
        /// 获取地区列表
        /// </summary>
        /// <param name="level">地区级别</param>
        public static IEnumerable<Model.Area> GetAreas(int level)
        {
            // Only negative levels are rejected; zero passes and matches rows whose level is 0,
            // and a level with no rows returns an empty list.
            if (level < 0)
            {
                throw new ArgumentOutOfRangeException("level");
            }

            var areas = new List<Model.Area>();

            var connection = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString);
            connection.Open();
            // The same six columns in the same order as the parameterless overload, so the mapping
            // below is identical; the level is bound as a parameter.
            var sql = "SELECT id, code, name, name_en, level, parent_id FROM t_area WHERE level =@level";
            var command =connection.CreateCommand();
            command.CommandText = sql;
            command.Parameters.AddWithValue("@level", level);
            using (var reader = command.ExecuteReader(CommandBehavior.CloseConnection))
            {
                while (reader.Read())
                {
                    var area = new Model.Area
                    {
                        Id = reader.GetInt32(0),
                        Code = reader.GetString(1),
                        Name = reader.GetString(2),
                        NameEn = reader.GetString(3),
                        Level = reader.GetInt16(4),
                        ParentId = reader.GetInt32(5),
                    };

                    areas.Add(area);
                }
            }

            return areas;
        }

        /// <summary>
        /// 获取父地区的子地区列表
        /// </summary>
        /// <param name="parentId">父地区ID N0</param>
        public static IEnumerable<Model.Area> GetChildrenAreas(int parentId)
        {
            // A parentId of 0 is accepted; with no matching rows the result is an empty list.
            if (parentId < 0)
            {
                throw new ArgumentOutOfRangeException("parentId");
            }

            var areas = new List<Model.Area>();
            var connection = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString);
            connection.Open();
            // Only direct children are returned; deeper descendants need another call with each
            // child's Id.
            var sql = "SELECT id,code,name,name_en,level,parent_id FROM t_area WHERE parent_id=@parent_id";
            var command = connection.CreateCommand();
            command.CommandText = sql;
            command.Parameters.AddWithValue("@parent_id", parentId);
            using (var reader = command.ExecuteReader(CommandBehavior.CloseConnection))
            {
                while (reader.Read())
                {
                    var area = new Model.Area
                    {
                        Id = reader.GetInt32(0),
                        Code = reader.GetString(1),
                        Name = reader.GetString(2),
                        NameEn = reader.GetString(3),
                        Level = reader.GetInt16(4),
                        ParentId = reader.GetInt32(5),
                    };

                    areas.Add(area);
                }
            }

            return areas;
        }

        /// <summary>
        /// 获取具体地区列表（中国）
        /// </summary>
        public static IEnumerable<Model.Area> GetChineseAreas()
        {
            var areas = new List<Model.Area>();
            // This method uses the Database from DatabaseHelper, so its connection comes from the
            // name DatabaseHelper resolves rather than from a SQLite connection built here.
            var db = DatabaseHelper.GetDatabase();

            // The first SELECT takes the root's direct children, and the UNION ALL adds rows c
            // whose parent p has the root as parent; both sets are then sorted together by the
            // order column, highest first. SELECT * means the ordinals below assume the table's
            // first six columns are id, code, name, name_en, level, parent_id in that order.
            var cmd = db.GetSqlStringCommand(
                    @"SELECT * FROM
                (
                SELECT * FROM t_Area WHERE parent_id=@parent_id
                UNION ALL SELECT c.* FROM t_Area c INNER JOIN t_Area p ON c.parent_id=p.id AND p.parent_id=@parent_id
                ) AS T ORDER BY T.[order] DESC;");

            // Calling GetChina here means the first call also runs its SQLite lookup and can throw
            // DataException if that row is missing.
            db.AddInParameter(cmd, "parent_id", DbType.Int32, GetChina().Id);

            using (var reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    var area = new Model.Area
                    {
                        Id = reader.GetInt32(0),
                        Code = reader.GetString(1),
                        Name = reader.GetString(2),
                        NameEn = reader.GetString(3),
                        Level = reader.GetInt16(4),
                        ParentId = reader.GetInt32(5),
                    };

                    areas.Add(area);
                }
            }

            return areas;

        }

        /// <summary>
        /// 获取三级中国区域
        /// </summary>
        public static IEnumerable<Model.Area> GetChineseAreas4()
        {
            var areas = new List<Model.Area>();
            var connection = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString);
            connection.Open();
            var command = connection.CreateCommand();
            // Extends the GetChineseAreas query by one level, using the literal id 41 that
            // GetChina reads instead of calling it: the third SELECT takes rows whose parent is
            // any grandchild of 41. Children, grandchildren and great-grandchildren come back in
            // one list sorted by order descending.
            command.CommandText = @"SELECT * FROM
                (
                SELECT * FROM t_Area WHERE parent_id=41
                UNION ALL SELECT c.* FROM t_Area c INNER JOIN t_Area p ON c.parent_id=p.id AND p.parent_id=41
                UNION ALL SELECT c.* FROM t_Area c WHERE parent_id IN (SELECT c.id FROM t_Area c INNER JOIN t_Area p ON c.parent_id=p.id AND p.parent_id=41)
                ) AS T ORDER BY T.[order] DESC;";
            using (var reader = command.ExecuteReader(CommandBehavior.CloseConnection))
            {
                while (reader.Read())
                {
                    var area = new Model.Area
                    {
                        Id = reader.GetInt32(0),
                        Code = reader.GetString(1),
                        Name = reader.GetString(2),
                        NameEn = reader.GetString(3),
                        Level = reader.GetInt16(4),
                        ParentId = reader.GetInt32(5),
                    };

                    areas.Add(area);
                }
            }
            return areas;

        }

        /// <summary>
        ///  获取中国地区
        /// </summary>
        public static Model.Area GetChina()
        {
            // The unlocked check lets every call after the first successful load return the cached
            // row without taking the lock.
            if (_China == null)
            {
                lock (_LockMe)
                {
                    // Checked again inside the lock so that when several threads miss the cache
                    // together, only the first runs the query and the rest reuse its result.
                    if (_China == null)
                    {
                        var connection = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString);
                        connection.Open();
                        var command =connection.CreateCommand();
                        command.CommandText = "SELECT id,code,name,name_en,level,parent_id FROM t_Area WHERE id=41";
                        using (var reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                        {
                            if (reader.Read())
                            {
                                _China = new Model.Area
                                {
                                    Id = reader.GetInt32(0),
                                    Code = reader.GetString(1),
                                    Name = reader.GetString(2),
                                    NameEn = reader.GetString(3),
                                    Level = reader.GetInt16(4),
                                    ParentId = reader.GetInt32(5)
                                };
                            }
                            else
                            {
                                // The error is traced and thrown, and _China stays null, so the
                                // next call queries again instead of caching the failure.
                                Trace.TraceError("无中国地区数据");
                                throw new DataException("无中国地区数据");
                            }
                        }
                    }
                }
            }

            return _China;
        }

        /// <summary>
        /// Cached row; null until GetChina first succeeds.
        /// </summary>
        private static Model.Area _China;
        /// <summary>
        /// Used only by GetChina to serialize the first load.
        /// </summary>
        private static readonly object _LockMe = new object();

      } // Class
} // Namespace

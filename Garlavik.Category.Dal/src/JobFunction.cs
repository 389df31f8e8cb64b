/*
 * Reads job function categories through the Enterprise Library Database from DatabaseHelper and
 * returns them as Model.JobFunction objects, either every row or the direct children of one
 * parent. The connection comes from the name DatabaseHelper resolves, and each query is read fully
 * into a list before the reader is disposed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    /// <summary>
    /// 职能类别
    /// </summary>
    public static class JobFunction
    {

        /// <summary>
        /// 获取职能列表
        /// </summary>
        public static IEnumerable<Model.JobFunction> GetJobFunctions()
        {
            var jobFunctions = new List<Model.JobFunction>();

            using (var reader = DatabaseHelper.GetDatabase().ExecuteReader(CommandType.Text, "SELECT id,name,name_en,level,parent_id FROM t_job_function"))
            {
                while (reader.Read())
                {
                    // Fields are read by position to match the SELECT list; a NULL name, name_en,
                    // level or parent_id makes the typed getter throw.
                    var e = new Model.JobFunction
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                        Level = reader.GetInt16(3),
                        ParentId = reader.GetInt32(4),
                    };

                    jobFunctions.Add(e);
                }
            }

            return jobFunctions;
        }

        /// <summary>
        /// 获取父级职能类别列表
        /// </summary>
        public static IEnumerable<Model.JobFunction> GetJobFunctions(int parentId)
        {
            // This check runs before GetDatabase, so a negative id fails without reading
            // configuration.
            if (parentId < 0)
            {
                throw new ArgumentOutOfRangeException("parentId");
            }

            var jobFunctions = new List<Model.JobFunction>();

            var db = DatabaseHelper.GetDatabase();

            var cmd = db.GetSqlStringCommand("SELECT id,name,name_en,level,parent_id FROM t_job_function WHERE parent_id=@parent_id");
            // The id is sent as an Int32 parameter; a parent with no children yields an empty
            // list.
            db.AddInParameter(cmd, "@parent_id", DbType.Int32, parentId);

            using (var reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    var e = new Model.JobFunction
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                        Level = reader.GetInt16(3),
                        ParentId = reader.GetInt32(4),
                    };

                    jobFunctions.Add(e);
                }
            }

            return jobFunctions;
        }
    }
}

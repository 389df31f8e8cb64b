/*
 * Keeps the location rows of a resume in t_resume_intention_location, each pairing a resume id
 * with an area id. Each method creates its own database object through DatabaseFactory and runs
 * one parameterized statement, with nothing shared between calls. Listing, deleting and counting
 * all filter on resume id and cover every area row of that resume together.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Garlavik.Portal.DAL
{
    public class ResumeIntentionLocation
    {
        /// <summary>
        /// 添加
        /// </summary>
        public bool Create(Garlavik.Portal.Model.ResumeIntentionLocation model)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "INSERT INTO t_resume_intention_location (resume_id,area_id) VALUES (@resume_id,@area_id)";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, model.ResumeId);
            database.AddInParameter(dbCommand, "@area_id", DbType.Int32, model.AreaId);

            // True only when the insert affects exactly one row. The new row's id is not returned.
            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }

        /// <summary>
        /// 查询
        /// </summary>
        public List<Garlavik.Portal.Model.ResumeIntentionLocation> GetList(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "SELECT id, resume_id, area_id FROM t_resume_intention_location WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            List<Garlavik.Portal.Model.ResumeIntentionLocation> list = new List<Garlavik.Portal.Model.ResumeIntentionLocation>();
            // Yields an empty list when the resume has no areas. Rows keep the order the database
            // returns, since the query has no ORDER BY.
            using (IDataReader dr = database.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    list.Add(new Garlavik.Portal.Model.ResumeIntentionLocation { 
                        Id = dr.GetInt32(0), ResumeId = dr.GetInt32(1), AreaId = dr.GetInt32(2)
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "DELETE FROM t_resume_intention_location WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            // Deletes all area rows of the resume in one statement. It returns false when none
            // existed, for example a resume with no saved locations.
            int result = database.ExecuteNonQuery(dbCommand);
            return result > 0;
        }

        public bool IsExist(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "SELECT COUNT(id) FROM t_resume_intention_location WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            // COUNT(id) is unboxed to int, so a result of 1 or more counts as existing and 0 does
            // not.
            int result = (int)database.ExecuteScalar(dbCommand);
            return result > 0;
        }
    }
}

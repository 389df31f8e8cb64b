/*
 * Reads and writes the industry rows attached to a resume in t_resume_intention_industry, where
 * each row pairs a resume id with an industry id. Every method gets its own database object from
 * DatabaseFactory, builds a parameterized SQL command and runs it. No state is kept between calls,
 * so they need no particular order. Reads, deletes and existence checks are keyed by resume id, so
 * they act on all of that resume's rows at once.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Garlavik.Portal.DAL
{
    public class ResumeIntentionIndustry
    {
        /// <summary>
        /// 添加
        /// </summary>
        public bool Create(Garlavik.Portal.Model.ResumeIntentionIndustry model)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "INSERT INTO t_resume_intention_industry (resume_id,industry_id) VALUES (@resume_id,@industry_id)";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, model.ResumeId);
            database.AddInParameter(dbCommand, "@industry_id", DbType.Int32, model.IndustryId);

            // The generated id column is not read back. Callers only learn whether exactly one row
            // was inserted.
            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }

        /// <summary>
        /// 查询
        /// </summary>
        public List<Garlavik.Portal.Model.ResumeIntentionIndustry> GetList(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = @"SELECT id, resume_id, industry_id FROM t_resume_intention_industry WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            List<Garlavik.Portal.Model.ResumeIntentionIndustry> list = new List<Garlavik.Portal.Model.ResumeIntentionIndustry>();
            // An unknown resume id gives an empty list, never null. The using block disposes the
            // reader even if a GetInt32 call throws partway through.
            using (IDataReader dr = database.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    list.Add(new Garlavik.Portal.Model.ResumeIntentionIndustry
                    {
                        Id = dr.GetInt32(0),
                        ResumeId = dr.GetInt32(1),
                        IndustryId = dr.GetInt32(2)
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

            string sql = "DELETE FROM t_resume_intention_industry WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            // Removes every industry row of the resume. For example, three rows deleted gives true
            // and zero rows gives false, so false can simply mean there was nothing to remove.
            int result = database.ExecuteNonQuery(dbCommand);
            return result > 0;
        }

        public bool IsExist(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "SELECT COUNT(id) FROM t_resume_intention_industry WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            // The scalar is unboxed directly to int, so the count must come back as a 32-bit
            // integer. Any count above zero means true.
            int result = (int)database.ExecuteScalar(dbCommand);
            return result > 0;
        }
    }
}

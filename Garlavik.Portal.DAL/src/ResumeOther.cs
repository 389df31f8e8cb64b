/*
 * Stores one row per resume in t_resume_other. The row holds nullable id and salary fields plus
 * Chinese and English texts for self-evaluation and experience detail. Create inserts the row, Get
 * reads it back, Update rewrites every column by resume id, and IsExist counts rows for a resume.
 * The same ten columns appear in all three of the Create, Get and Update statements, so adding or
 * renaming a column means changing every query and parameter list together. Each method creates
 * its own database object through DatabaseFactory and keeps no state between calls.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Garlavik.Portal.DAL
{
    public class ResumeOther
    {
        /// <summary>
        /// 添加
        /// </summary>
        public bool Create(Garlavik.Portal.Model.ResumeOther model)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "INSERT INTO t_resume_other (resume_id,intend_job_type_id,intend_curreny_type_id,intend_salary,start_work_id,self_evaluation,self_evaluation_en,language_grade_id,experience_detail,experience_detail_en) VALUES (@resume_id,@intend_job_type_id,@intend_curreny_type_id,@intend_salary,@start_work_id,@self_evaluation,@self_evaluation_en,@language_grade_id,@experience_detail,@experience_detail_en)";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, model.ResumeId);
            // The intention, currency, salary, start and language-grade values are bound as
            // DbType.Int32. Get maps NULL in these columns back to a null int?.
            database.AddInParameter(dbCommand, "@intend_job_type_id", DbType.Int32, model.IntendJobTypeId);
            database.AddInParameter(dbCommand, "@intend_curreny_type_id", DbType.Int32, model.IntendCurrenyTypeId);
            database.AddInParameter(dbCommand, "@intend_salary", DbType.Int32, model.IntendSalary);
            database.AddInParameter(dbCommand, "@start_work_id", DbType.Int32, model.StartWorkId);
            database.AddInParameter(dbCommand, "@self_evaluation", DbType.String, model.SelfEvaluation);
            database.AddInParameter(dbCommand, "@self_evaluation_en", DbType.String, model.SelfEvaluationEn);
            database.AddInParameter(dbCommand, "@language_grade_id", DbType.Int32, model.LanguageGradeId);
            database.AddInParameter(dbCommand, "@experience_detail", DbType.String, model.ExperienceDetail);
            database.AddInParameter(dbCommand, "@experience_detail_en", DbType.String, model.ExperienceDetailEn);

            int result = database.ExecuteNonQuery(dbCommand);
            // True only when exactly one row is inserted.
            return result == 1;
        }


        public Garlavik.Portal.Model.ResumeOther Get(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "SELECT resume_id,intend_job_type_id,intend_curreny_type_id,intend_salary,start_work_id,self_evaluation,self_evaluation_en,language_grade_id,experience_detail,experience_detail_en FROM t_resume_other WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            // Only the first row for the resume is read. When there is none, Get returns null.
            using (IDataReader dr = database.ExecuteReader(dbCommand))
            {
                if (dr.Read())
                {
                    return new Garlavik.Portal.Model.ResumeOther
                    {
                        ResumeId = dr.GetInt32(0),
                        IntendJobTypeId = dr.IsDBNull(1) ? (int?)null : dr.GetInt32(1),
                        IntendCurrenyTypeId = dr.IsDBNull(2) ? (int?)null : dr.GetInt32(2),
                        IntendSalary = dr.IsDBNull(3) ? (int?)null : dr.GetInt32(3),
                        StartWorkId = dr.IsDBNull(4) ? (int?)null : dr.GetInt32(4),
                        SelfEvaluation = dr.IsDBNull(5) ? "" : dr.GetString(5),
                        SelfEvaluationEn = dr.IsDBNull(6) ? "" : dr.GetString(6),
                        LanguageGradeId = dr.IsDBNull(7) ? (int?)null : dr.GetInt32(7),
                        ExperienceDetail = dr.IsDBNull(8) ? "" : dr.GetString(8),
                        ExperienceDetailEn = dr.IsDBNull(9) ? "" : dr.GetString(9)
                    };
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 简历概要
        /// </summary>
        public bool Update(Garlavik.Portal.Model.ResumeOther model)
        {
            Database database = DatabaseFactory.CreateDatabase();

            // resume_id is assigned its own value, so the row keeps its key. The WHERE clause
            // picks the row by resume id, and all ten columns are overwritten from the model.
            string sql = "UPDATE t_resume_other SET resume_id=@resume_id,intend_job_type_id=@intend_job_type_id,intend_curreny_type_id=@intend_curreny_type_id,intend_salary=@intend_salary,start_work_id=@start_work_id,self_evaluation=@self_evaluation,self_evaluation_en=@self_evaluation_en,experience_detail=@experience_detail,experience_detail_en=@experience_detail_en,language_grade_id=@language_grade_id WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, model.ResumeId);
            database.AddInParameter(dbCommand, "@intend_job_type_id", DbType.Int32, model.IntendJobTypeId);
            database.AddInParameter(dbCommand, "@intend_curreny_type_id", DbType.Int32, model.IntendCurrenyTypeId);
            database.AddInParameter(dbCommand, "@intend_salary", DbType.Int32, model.IntendSalary);
            database.AddInParameter(dbCommand, "@start_work_id", DbType.Int32, model.StartWorkId);
            database.AddInParameter(dbCommand, "@self_evaluation", DbType.String, model.SelfEvaluation);
            database.AddInParameter(dbCommand, "@self_evaluation_en", DbType.String, model.SelfEvaluationEn);
            database.AddInParameter(dbCommand, "@language_grade_id", DbType.Int32, model.LanguageGradeId);
            database.AddInParameter(dbCommand, "@experience_detail", DbType.String, model.ExperienceDetail);
            database.AddInParameter(dbCommand, "@experience_detail_en", DbType.String, model.ExperienceDetailEn);

            // True only when exactly one row changed. A resume without a row gives false, and no
            // row is inserted in that case.
            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }

        /// <summary>
        /// 检查用户是否有简历
        /// </summary>
        public bool IsExist(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "SELECT COUNT(*) FROM t_resume_other WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);
            // COUNT(*) is unboxed to int. Any count above zero counts as existing.
            int result = (int)database.ExecuteScalar(dbCommand);
            return result > 0;
        }
    }
}

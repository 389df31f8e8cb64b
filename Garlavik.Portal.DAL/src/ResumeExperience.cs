/*
 * Stores and loads the work-experience entries of a résumé in t_resume_experience, using the same
 * per-call pattern as the education data class: each method gets the default database, builds one
 * parameterized SQL command and runs it. Create writes the base text columns and their _en
 * counterparts together, while Update takes a language flag and rewrites only one of those two
 * text sets along with the shared ids, dates and numbers. Get and GetList map rows by ordinal and
 * turn NULL text into an empty string and NULL numbers into null nullable ints. Single-row checks,
 * updates and deletes match on both id and resume_id.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;


namespace Garlavik.Portal.DAL
{
    public class ResumeExperience
    {
        /// <summary>
        /// 添加一条简历工作经历
        /// </summary>
        public bool Create(Garlavik.Portal.Model.ResumeExperience model)
        {

            var db = DatabaseFactory.CreateDatabase();

            // The 21 columns and 21 placeholders pair by position. currency_type sits between
            // city_id and salary in both lists even though its parameter is bound last, and named
            // parameters do not need to follow the column order.
            string Sql = "INSERT INTO t_resume_experience (resume_id,start_date,end_date,company,company_en,industry_id,company_type_id,role_name,role_name_en,country_id,province_id,city_id,currency_type,salary,responsibility,responsibility_en,report_object,report_object_en,subordinate,achievement,achievement_en) VALUES(@resume_id,@start_date,@end_date,@company,@company_en,@industry_id,@company_type_id,@role_name,@role_name_en,@country_id,@province_id,@city_id,@currency_type,@salary,@responsibility,@responsibility_en,@report_object,@report_object_en,@subordinate,@achievement,@achievement_en)";
            DbCommand dc = db.GetSqlStringCommand(Sql);

            db.AddParameter(dc, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, model.ResumeId);
            db.AddParameter(dc, "@start_date", DbType.DateTime, ParameterDirection.Input, "start_date", DataRowVersion.Current, model.StartDate);
            db.AddParameter(dc, "@end_date", DbType.DateTime, ParameterDirection.Input, "end_date", DataRowVersion.Current, model.EndDate);
            // Company and role strings are coalesced to an empty string. The responsibility,
            // report object and achievement values are passed exactly as the model holds them.
            db.AddParameter(dc, "@company", DbType.String, ParameterDirection.Input, "company", DataRowVersion.Current, model.Company ?? "");
            db.AddParameter(dc, "@company_en", DbType.String, ParameterDirection.Input, "company_en", DataRowVersion.Current, model.CompanyEn ?? "");
            db.AddParameter(dc, "@industry_id", DbType.Int32, ParameterDirection.Input, "industry_id", DataRowVersion.Current, model.IndustryId);
            db.AddParameter(dc, "@company_type_id", DbType.Int32, ParameterDirection.Input, "company_type_id", DataRowVersion.Current, model.CompanyTypeId);
            db.AddParameter(dc, "@role_name", DbType.String, ParameterDirection.Input, "role_name", DataRowVersion.Current, model.Role ?? "");
            db.AddParameter(dc, "@role_name_en", DbType.String, ParameterDirection.Input, "role_name_en", DataRowVersion.Current, model.RoleEn ?? "");
            db.AddParameter(dc, "@country_id", DbType.Int32, ParameterDirection.Input, "country_id", DataRowVersion.Current, model.CountryId);
            db.AddParameter(dc, "@province_id", DbType.Int32, ParameterDirection.Input, "province_id", DataRowVersion.Current, model.ProvinceId);
            db.AddParameter(dc, "@city_id", DbType.Int32, ParameterDirection.Input, "city_id", DataRowVersion.Current, model.CityId);
            db.AddParameter(dc, "@salary", DbType.Int32, ParameterDirection.Input, "salary", DataRowVersion.Current, model.Salary);
            db.AddParameter(dc, "@responsibility", DbType.String, ParameterDirection.Input, "responsibility", DataRowVersion.Current, model.Responsibility);
            db.AddParameter(dc, "@responsibility_en", DbType.String, ParameterDirection.Input, "responsibility_en", DataRowVersion.Current, model.ResponsibilityEn);
            db.AddParameter(dc, "@report_object", DbType.String, ParameterDirection.Input, "report_object", DataRowVersion.Current, model.ReportObject);
            db.AddParameter(dc, "@report_object_en", DbType.String, ParameterDirection.Input, "report_object_en", DataRowVersion.Current, model.ReportObjectEn);
            db.AddParameter(dc, "@subordinate", DbType.Int32, ParameterDirection.Input, "subordinate", DataRowVersion.Current, model.Subordinate);
            db.AddParameter(dc, "@achievement", DbType.String, ParameterDirection.Input, "achievement", DataRowVersion.Current, model.Achievement);
            db.AddParameter(dc, "@achievement_en", DbType.String, ParameterDirection.Input, "achievement_en", DataRowVersion.Current, model.AchievementEn);
            // currency_type is filled from model.SalaryType, and Get and GetList read that column
            // back into SalaryType.
            db.AddParameter(dc, "@currency_type", DbType.Int32, ParameterDirection.Input, "currency_type", DataRowVersion.Current, model.SalaryType);

            int ExecCount = db.ExecuteNonQuery(dc);

            // Returns true only when the insert affected exactly one row.
            return ExecCount == 1;
        }

        /// <summary>
        /// 修改简历工作经历
        /// </summary>
        public bool Update(Garlavik.Portal.Model.ResumeExperience model, int language)
        {
            var db = DatabaseFactory.CreateDatabase();
            string Sql = "";

            // A language of 0 selects the base text columns, and any other value, not only 1,
            // selects the _en columns. Dates, industry, company type, location ids, currency,
            // salary and subordinate count are written in both branches, so an English-side update
            // with a new salary of 5000 also changes the salary seen by the base side.
            if (language == 0)
            {
                // resume_id is set to the same value it is matched on in the WHERE clause, so the
                // owning résumé does not change.
                Sql = "UPDATE t_resume_experience SET resume_id=@resume_id,start_date=@start_date,end_date=@end_date,company=@company,industry_id=@industry_id,company_type_id=@company_type_id,role_name=@role_name,country_id=@country_id,province_id=@province_id,city_id=@city_id,currency_type=@currency_type,salary=@salary,responsibility=@responsibility,report_object=@report_object,subordinate=@subordinate,achievement=@achievement WHERE resume_id=@resume_id AND id=@id";
            }
            else
            {
                Sql = "UPDATE t_resume_experience SET resume_id=@resume_id,start_date=@start_date,end_date=@end_date,company_en=@company_en,industry_id=@industry_id,company_type_id=@company_type_id,role_name_en=@role_name_en,country_id=@country_id,province_id=@province_id,city_id=@city_id,currency_type=@currency_type,salary=@salary,responsibility_en=@responsibility_en,report_object_en=@report_object_en,subordinate=@subordinate,achievement_en=@achievement_en WHERE resume_id=@resume_id AND id=@id";
            }

            DbCommand dc = db.GetSqlStringCommand(Sql);

            // Parameters for both text sets are bound whichever branch ran, and the chosen SQL
            // text refers to only half of the text parameters.
            db.AddInParameter(dc, "@id", DbType.Int32, model.Id);
            db.AddInParameter(dc, "@resume_id", DbType.Int32, model.ResumeId);
            db.AddInParameter(dc, "@start_date", DbType.DateTime, model.StartDate);
            db.AddInParameter(dc, "@end_date", DbType.DateTime, model.EndDate);
            db.AddInParameter(dc, "@company", DbType.String, model.Company ?? "");
            db.AddInParameter(dc, "@company_en", DbType.String, model.CompanyEn ?? "");
            db.AddInParameter(dc, "@industry_id", DbType.Int32, model.IndustryId);
            db.AddInParameter(dc, "@company_type_id", DbType.Int32, model.CompanyTypeId);
            db.AddInParameter(dc, "@role_name", DbType.String, model.Role ?? "");
            db.AddInParameter(dc, "@role_name_en", DbType.String, model.RoleEn ?? "");
            db.AddInParameter(dc, "@country_id", DbType.Int32, model.CountryId);
            db.AddInParameter(dc, "@province_id", DbType.Int32, model.ProvinceId);
            db.AddInParameter(dc, "@city_id", DbType.Int32, model.CityId);
            db.AddInParameter(dc, "@salary", DbType.Int32, model.Salary); 
            db.AddInParameter(dc, "@responsibility", DbType.String, model.Responsibility);
            db.AddInParameter(dc, "@responsibility_en", DbType.String, model.ResponsibilityEn);
            db.AddInParameter(dc, "@report_object", DbType.String, model.ReportObject);
            db.AddInParameter(dc, "@report_object_en", DbType.String, model.ReportObjectEn);
            db.AddInParameter(dc, "@subordinate", DbType.Int32, model.Subordinate);
            db.AddInParameter(dc, "@achievement", DbType.String, model.Achievement);
            db.AddInParameter(dc, "@achievement_en", DbType.String, model.AchievementEn);
            db.AddInParameter(dc, "@currency_type", DbType.Int32, model.SalaryType);
            
            int ExecCount = db.ExecuteNonQuery(dc);
            // Returns false when no row has both this id and this resume_id, for example an entry
            // that belongs to a different résumé.
            return ExecCount == 1;
        }

        /// <summary>
        /// 根据ID获取 一条工作经历
        /// </summary>
        public Garlavik.Portal.Model.ResumeExperience Get(int id)
        {
            var db = DatabaseFactory.CreateDatabase();
            // The column order here matches GetList, and the reader ordinals in both methods
            // depend on it.
            string Sql = "SELECT id,resume_id,start_date,end_date,company,company_en,industry_id,company_type_id,role_name,role_name_en,country_id,province_id,city_id,currency_type,salary,responsibility,responsibility_en,report_object,report_object_en,subordinate,achievement,achievement_en FROM t_resume_experience WHERE id=@id";

            DbCommand dc = db.GetSqlStringCommand(Sql);
            db.AddParameter(dc, "@id", DbType.Int32, ParameterDirection.Input, "ResumeId", DataRowVersion.Current, id);

            // The using block disposes the reader on both the found and the not-found return
            // paths.
            using (IDataReader dr = db.ExecuteReader(dc))
            {
                if (dr.Read())
                {
                    // Nullable columns are checked with IsDBNull: text becomes an empty string and
                    // numbers become null. id, resume_id, the two dates and industry_id are read
                    // without a null check. For example, a row with NULL salary and company_en
                    // yields Salary == null and CompanyEn == "".
                    return new Garlavik.Portal.Model.ResumeExperience
                    {
                        Id = dr.GetInt32(0),
                        ResumeId = dr.GetInt32(1),
                        StartDate = dr.GetDateTime(2),
                        EndDate = dr.GetDateTime(3),
                        Company = dr.IsDBNull(4) ? "" : dr.GetString(4),
                        CompanyEn = dr.IsDBNull(5) ? "" : dr.GetString(5),
                        IndustryId = dr.GetInt32(6),
                        CompanyTypeId = dr.IsDBNull(7) ? (int?)null : dr.GetInt32(7),
                        Role = dr.IsDBNull(8) ? "" : dr.GetString(8),
                        RoleEn = dr.IsDBNull(9) ? "" : dr.GetString(9),
                        CountryId = dr.IsDBNull(10) ? (int?)null : dr.GetInt32(10),
                        ProvinceId = dr.IsDBNull(11) ? (int?)null : dr.GetInt32(11),
                        CityId = dr.IsDBNull(12) ? (int?)null : dr.GetInt32(12),
                        SalaryType = dr.IsDBNull(13) ? null : (int?)dr.GetInt32(13),
                        Salary = dr.IsDBNull(14) ? (int?)null : dr.GetInt32(14),
                        Responsibility = dr.IsDBNull(15) ? "" : dr.GetString(15),
                        ResponsibilityEn = dr.IsDBNull(16) ? "" : dr.GetString(16),
                        ReportObject = dr.IsDBNull(17) ? "" : dr.GetString(17),
                        ReportObjectEn = dr.IsDBNull(18) ? "" : dr.GetString(18),
                        Subordinate = dr.IsDBNull(19) ? (int?)null : dr.GetInt32(19),
                        Achievement = dr.IsDBNull(20) ? "" : dr.GetString(20),
                        AchievementEn = dr.IsDBNull(21) ? "" : dr.GetString(21)

                    };
                }
                // An id with no row yields null, so callers must check the result before using it.
                return null;
            }
        }

        /// <summary>
        /// 根据简历ID获取 简历工作经历列表
        /// </summary>
        public List<Garlavik.Portal.Model.ResumeExperience> GetList(int resumeId)
        {
            var db = DatabaseFactory.CreateDatabase();
            string Sql = "SELECT id,resume_id,start_date,end_date,company,company_en,industry_id,company_type_id,role_name,role_name_en,country_id,province_id,city_id,currency_type,salary,responsibility,responsibility_en,report_object,report_object_en,subordinate,achievement,achievement_en FROM t_resume_experience WHERE resume_id=@resume_id";

            DbCommand dc = db.GetSqlStringCommand(Sql);
            db.AddParameter(dc, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, resumeId);

            // The list exists before the reader opens, so a résumé with no experience rows returns
            // an empty list rather than null.
            List<Garlavik.Portal.Model.ResumeExperience> list = new List<Portal.Model.ResumeExperience>();
            using (IDataReader dr = db.ExecuteReader(dc))
            {
                // Rows are added in reader order. The query has no ORDER BY, so entries are not
                // guaranteed to be sorted by start_date or id.
                while (dr.Read())
                {
                    list.Add(new Portal.Model.ResumeExperience
                    {
                        Id = dr.GetInt32(0),
                        ResumeId = dr.GetInt32(1),
                        StartDate = dr.GetDateTime(2),
                        EndDate = dr.GetDateTime(3),
                        Company = dr.IsDBNull(4) ? "" : dr.GetString(4),
                        CompanyEn = dr.IsDBNull(5) ? "" : dr.GetString(5),
                        IndustryId = dr.GetInt32(6),
                        CompanyTypeId = dr.IsDBNull(7) ? (int?)null : dr.GetInt32(7),
                        Role = dr.IsDBNull(8) ? "" : dr.GetString(8),
                        RoleEn = dr.IsDBNull(9) ? "" : dr.GetString(9),
                        CountryId = dr.IsDBNull(10) ? (int?)null : dr.GetInt32(10),
                        ProvinceId = dr.IsDBNull(11) ? (int?)null : dr.GetInt32(11),
                        CityId = dr.IsDBNull(12) ? (int?)null : dr.GetInt32(12),
                        SalaryType = dr.IsDBNull(13) ? null : (int?)dr.GetInt32(13),
                        Salary = dr.IsDBNull(14) ? (int?)null : dr.GetInt32(14),
                        Responsibility = dr.IsDBNull(15) ? "" : dr.GetString(15),
                        ResponsibilityEn = dr.IsDBNull(16) ? "" : dr.GetString(16),
                        ReportObject = dr.IsDBNull(17) ? "" : dr.GetString(17),
                        ReportObjectEn = dr.IsDBNull(18) ? "" : dr.GetString(18),
                        Subordinate = dr.IsDBNull(19) ? (int?)null : dr.GetInt32(19),
                        Achievement = dr.IsDBNull(20) ? "" : dr.GetString(20),
                        AchievementEn = dr.IsDBNull(21) ? "" : dr.GetString(21)
                    });
                }
            }

            return list;
        }

        /// <summary>
        /// 判断简历是否存在
        /// </summary>
        public bool IsExist(int resumeId)
        {
            var db = DatabaseFactory.CreateDatabase();
            string Sql = "SELECT COUNT(*) FROM t_resume_experience WHERE resume_id=@resume_id";

            DbCommand dc = db.GetSqlStringCommand(Sql);
            db.AddParameter(dc, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, resumeId);

            // The cast unboxes the scalar and requires the provider to return COUNT(*) as a 32-bit
            // integer; any other type throws InvalidCastException.
            int count = (int)db.ExecuteScalar(dc);

            // This is true when the résumé has at least one experience row, like
            // ResumeEducational.IsExist, which accepts any positive count.
            return count > 0;
        }

        /// <summary>
        /// 根据简历ID和自增ID判断是否存在某条数据
        /// </summary>
        public bool IsExist(Garlavik.Portal.Model.ResumeExperience model)
        {
            var db = DatabaseFactory.CreateDatabase();

            string Sql = "SELECT COUNT(*) FROM t_resume_experience WHERE resume_id=@resume_id AND id=@id";
            DbCommand dc = db.GetSqlStringCommand(Sql);
            db.AddParameter(dc, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, model.ResumeId);
            db.AddParameter(dc, "@id", DbType.Int32, ParameterDirection.Input, "id", DataRowVersion.Current, model.Id);
            int count = (int)db.ExecuteScalar(dc);
            // Only a count of exactly 1 returns true, so the id must belong to model.ResumeId. An
            // id matched under a different résumé counts 0 and returns false.
            return count == 1;
        }

        
        /// <summary>
        /// 根据自增ID 和简历ID删除一条数据
        /// </summary>
        public bool Delete(int id, int resumeId)
        {
            var db = DatabaseFactory.CreateDatabase();

            // Both keys must match. An entry id passed with the wrong resumeId deletes nothing and
            // returns false, the same as an id that does not exist.
            string Sql = "DELETE FROM t_resume_experience WHERE resume_id=@resume_id AND id=@id";
            DbCommand dc = db.GetSqlStringCommand(Sql);
            db.AddParameter(dc, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, resumeId);
            db.AddParameter(dc, "@id", DbType.Int32, ParameterDirection.Input, "id", DataRowVersion.Current, id);
            int count = db.ExecuteNonQuery(dc);

            // Returns true only when exactly one row was removed.
            return count == 1;
        }
    }
}

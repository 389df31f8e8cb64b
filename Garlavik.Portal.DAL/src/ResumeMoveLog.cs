/*
 * Keeps one text snapshot per resume in t_resume_move_log, split into six sections: basic info,
 * education, experience, intention, language and additional info. Create writes all sections, Get
 * reads them back, and each Clear method blanks one section to an empty string. IsEmptyOrNull
 * reports whether every section of an existing row has been blanked, so clearing all six sections
 * makes it return true. Every method opens its own database object through DatabaseFactory and
 * shares no state.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Garlavik.Portal.DAL
{
    public class ResumeMoveLog
    {
        /// <summary>
        /// 添加
        /// </summary>
        public bool Create(Garlavik.Portal.Model.ResumeMoveLog model)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "INSERT INTO t_resume_move_log (resume_id,basic_info,education,experience,intention,language,additional_info) VALUES (@resume_id,@basic_info,@education,@experience,@intention,@language,@additional_info)";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, model.ResumeId);
            database.AddInParameter(dbCommand, "@basic_info", DbType.String, model.BasicInfo);
            database.AddInParameter(dbCommand, "@education", DbType.String, model.Education);
            database.AddInParameter(dbCommand, "@experience", DbType.String, model.Experience);
            database.AddInParameter(dbCommand, "@intention", DbType.String, model.Intention);
            database.AddInParameter(dbCommand, "@language", DbType.String, model.Language);
            // The model property AddittionalInfo feeds the additional_info column.
            database.AddInParameter(dbCommand, "@additional_info", DbType.String, model.AddittionalInfo);

            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }

        public Garlavik.Portal.Model.ResumeMoveLog Get(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "SELECT resume_id,basic_info,education,experience,intention,language,additional_info FROM t_resume_move_log WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);
            // Only the first matching row is used. Null is returned when the resume has no log
            // row.
            using (IDataReader dr = database.ExecuteReader(dbCommand))
            {
                if (dr.Read())
                {
                    return new Garlavik.Portal.Model.ResumeMoveLog
                    {
                        ResumeId = dr.GetInt32(0),
                        BasicInfo = dr.IsDBNull(1) ? "" : dr.GetString(1),
                        Education = dr.IsDBNull(2) ? "" : dr.GetString(2),
                        Experience = dr.IsDBNull(3) ? "" : dr.GetString(3),
                        Intention = dr.IsDBNull(4) ? "" : dr.GetString(4),
                        Language = dr.IsDBNull(5) ? "" : dr.GetString(5),
                        AddittionalInfo = dr.IsDBNull(6) ? "" : dr.GetString(6)
                    };
                }
            }
            return null;
        }

        public bool ClearBasicInfoLog(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            // The section is set to an empty string rather than NULL. True requires exactly one
            // updated row, so a resume with no log row gives false, and so would two rows.
            string sql = "UPDATE t_resume_move_log SET basic_info = '' WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }

        public bool ClearEducationLog(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            // Same pattern as ClearBasicInfoLog, applied to the education section.
            string sql = "UPDATE t_resume_move_log SET education = '' WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }

        public bool ClearExperienceLog(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            // Blanks the experience section. True only when one row changes.
            string sql = "UPDATE t_resume_move_log SET experience = '' WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }

        public bool ClearIntentionLog(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            // Blanks the intention section. True only when one row changes.
            string sql = "UPDATE t_resume_move_log SET intention = '' WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }

        public bool ClearLanguageLog(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            // Blanks the language section. True only when one row changes.
            string sql = "UPDATE t_resume_move_log SET language='' WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }

        public bool ClearAdditionalInfoLog(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            // Blanks the additional_info section. True only when one row changes.
            string sql = "UPDATE t_resume_move_log SET additional_info = '' WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }
        public bool IsExist(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "SELECT COUNT(*) FROM t_resume_move_log  WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            // Unlike the other count checks, this one requires exactly one row. A count of 0 or 2
            // both give false.
            int result = (int)database.ExecuteScalar(dbCommand);
            return result == 1;
        }

        public bool IsEmptyOrNull(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "SELECT basic_info,education,experience,intention,language,additional_info FROM t_resume_move_log  WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);
            // str1 stays empty when no row is found, and isExist stays false, which makes the
            // missing-row case return false.
            string str1 = "";
            bool isExist = false;
            using (IDataReader dr = database.ExecuteReader(dbCommand))
            {
                if (dr.Read())
                {
                    isExist = true;
                    string str2 = dr.IsDBNull(0) ? "" : dr.GetString(0);
                    string str3 = dr.IsDBNull(1) ? "" : dr.GetString(1);
                    string str4 = dr.IsDBNull(2) ? "" : dr.GetString(2);
                    string str5 = dr.IsDBNull(3) ? "" : dr.GetString(3);
                    string str6 = dr.IsDBNull(4) ? "" : dr.GetString(4);
                    string str7 = dr.IsDBNull(5) ? "" : dr.GetString(5);
                    // Joins the six sections, NULLs counted as "". For example, sections "", NULL,
                    // "", "", "", "" join to "", which gives true.
                    str1 = string.Format("{0}{1}{2}{3}{4}{5}", str2, str3, str4, str5, str6, str7);
                }
            }
            // True only when a row was read and all six sections are empty or NULL. Any text in
            // any section, or no row at all, gives false.
            if (string.IsNullOrEmpty(str1))
            {
                return isExist;
            }
            return false;
        }

        public bool Delete(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "DELETE FROM t_resume_move_log WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            // Deletes the resume's log rows. It reports true only when exactly one row was
            // removed.
            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }
    }
}

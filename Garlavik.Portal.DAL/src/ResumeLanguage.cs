/*
 * Manages the language entries of a resume in t_resume_language, each holding a language id, a
 * level id and an oral level id. Reading is done either for one resume-and-language pair or for
 * the whole resume. Updates and single deletes address a row by its own id, while the bulk delete
 * addresses every row of a resume. Every method builds its own database object through
 * DatabaseFactory and runs one parameterized statement, keeping no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Garlavik.Portal.DAL
{
    public class ResumeLanguage
    {
        /// <summary>
        /// Returns null when the resume has no row for this language. If several rows match, only
        /// the first one read is used.
        /// </summary>
        public Garlavik.Portal.Model.ResumeLanguage Get(int resumeId, int languageId)
        {
            Garlavik.Portal.Model.ResumeLanguage model = null;

            Database database = DatabaseFactory.CreateDatabase();

            String sql = "SELECT id,resume_id,language_id,level_id,oral_level_id FROM t_resume_language WHERE resume_id=@resume_id AND language_id=@language_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            // The source-column and row-version arguments only matter for data-adapter updates;
            // here the parameters act as plain inputs.
            database.AddParameter(dbCommand, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, resumeId);
            database.AddParameter(dbCommand, "@language_id", DbType.Int32, ParameterDirection.Input, "language_id", DataRowVersion.Current, languageId);

            using (IDataReader dr = database.ExecuteReader(dbCommand))
            {
                if (dr.Read())
                {
                    model = new Garlavik.Portal.Model.ResumeLanguage();
                    // The five columns are read with GetInt32 and no IsDBNull check, so every one
                    // of them must be non-NULL for the read to succeed.
                    model.Id = dr.GetInt32(0);
                    model.ResumeId = dr.GetInt32(1);
                    model.LanguageId = dr.GetInt32(2);
                    model.LevelId = dr.GetInt32(3);
                    model.OralLevelId = dr.GetInt32(4);
                }
                else
                {
                    model = null;
                }
            }
            return model;
        }

        /// <summary>
        /// 返回简历中某个语言栏目的列表
        /// </summary>
        public List<Garlavik.Portal.Model.ResumeLanguage> GetList(int resumeId)
        {
            // An empty list comes back when the resume has no language rows. GetInt32 again
            // requires all five columns to be non-NULL.
            List<Garlavik.Portal.Model.ResumeLanguage> list = new List<Garlavik.Portal.Model.ResumeLanguage>();

            Database database = DatabaseFactory.CreateDatabase();

            String sql = "SELECT id,resume_id,language_id,level_id,oral_level_id FROM t_resume_language WHERE resume_id=@resume_id";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddParameter(dbCommand, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, resumeId);

            using (IDataReader dr = database.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    list.Add(new Garlavik.Portal.Model.ResumeLanguage
                    {
                        Id = dr.GetInt32(0),
                        ResumeId = dr.GetInt32(1),
                        LanguageId = dr.GetInt32(2),
                        LevelId = dr.GetInt32(3),
                        OralLevelId = dr.GetInt32(4)
                    });
                }
            }
            return list;
        }

        public bool Create(Garlavik.Portal.Model.ResumeLanguage resumeLanguage)
        {
            Database database = DatabaseFactory.CreateDatabase();

            string sql = "INSERT INTO t_resume_language (resume_id,language_id,level_id,oral_level_id) VALUES (@resume_id,@language_id,@level_id,@oral_level_id)";

            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeLanguage.ResumeId);
            database.AddInParameter(dbCommand, "@language_id", DbType.Int32, resumeLanguage.LanguageId);
            database.AddInParameter(dbCommand, "@level_id", DbType.Int32, resumeLanguage.LevelId);
            database.AddInParameter(dbCommand, "@oral_level_id", DbType.Int32, resumeLanguage.OralLevelId);

            // True only when exactly one row was inserted. The new row id is not returned.
            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }

        public bool Update(Garlavik.Portal.Model.ResumeLanguage resumeLanguage)
        {
            Database database = DatabaseFactory.CreateDatabase();

            // Keyed by the row id, so resume_id is left as it is. The result is true only when
            // exactly one row matched, and an id that no longer exists gives false.
            string sql = "UPDATE t_resume_language SET language_id = @language_id, level_id = @level_id, oral_level_id = @oral_level_id WHERE id = @id";
            DbCommand dbCommand = database.GetSqlStringCommand(sql);

            database.AddInParameter(dbCommand, "@language_id", DbType.Int32, resumeLanguage.LanguageId);
            database.AddInParameter(dbCommand, "@level_id", DbType.Int32, resumeLanguage.LevelId);
            database.AddInParameter(dbCommand, "@oral_level_id", DbType.Int32, resumeLanguage.OralLevelId);
            database.AddInParameter(dbCommand, "@id", DbType.Int32, resumeLanguage.Id);

            int result = database.ExecuteNonQuery(dbCommand);
            return result == 1;
        }

        public bool Delete(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Removes every language row of the resume. False means nothing matched.
            string sql = "DELETE FROM t_resume_language WHERE resume_id = @resume_id";
            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);
            int result = database.ExecuteNonQuery(dbCommand);
            return result > 0;
        }

        public bool Delete(string modelId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sql = "DELETE FROM t_resume_language WHERE id = @id";
            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            // int.Parse runs before any SQL is sent. For example "12" deletes row 12, while a null
            // or non-numeric string throws and nothing is deleted.
            database.AddInParameter(dbCommand, "@id", DbType.Int32, int.Parse(modelId));
            int result = database.ExecuteNonQuery(dbCommand);
            return result > 0;
        }

        public bool IsExist(int modelId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Checks a single row by its id, not by resume. The COUNT(*) result is unboxed to int.
            string sql = "SELECT COUNT(*) FROM t_resume_language WHERE id = @id";
            DbCommand dbCommand = database.GetSqlStringCommand(sql);
            database.AddInParameter(dbCommand, "@id", DbType.Int32, modelId);
            int result = (int)database.ExecuteScalar(dbCommand);
            return result > 0;
        }
    }
}

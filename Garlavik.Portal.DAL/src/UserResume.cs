/*
 * Manages rows of t_user_resume, where each resume has its own id, belongs to a user through
 * user_id, and carries completion values for the plain and _en versions, create and update dates,
 * a search status and a browse count. Every method opens the default configured Database and runs
 * one command, returning a model, list, id, count or bool. Update, RefreshUpdateDate and the
 * two-argument Delete match both id and user_id, so a mismatched pair changes nothing and reports
 * false. Deletion together with related data, and setting completion, are handed to the stored
 * procedures p_DeleteResume and p_SetResumeCompletion.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Garlavik.Portal.Model;

namespace Garlavik.Portal.DAL
{
    /// <summary>
    /// 用户简历表操作类
    /// </summary>
    public class UserResume
    {
        /// <summary>
        ///  通过简历ID取得简历信息
        /// </summary>
        /// <param name="id">简历ID</param>
        public Garlavik.Portal.Model.UserResume Get(int id)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // The reader ordinals below follow this column list; GetList reads the same list with
            // the same indexes, so the two must change together.
            string sqlCommand = "SELECT id,user_id,completion,completion_en,create_date,update_date,search_status,browse_count FROM t_user_resume WHERE id = @id";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            db.AddParameter(dbCommand, "@id", DbType.Int32, ParameterDirection.Input, "id", DataRowVersion.Current, id);
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                // Only the first row is read; no match returns null.
                if (dataReader.Read())
                {
                    Garlavik.Portal.Model.UserResume userResume = new Model.UserResume();
                    userResume.Id = dataReader.GetInt32(0);
                    // Every column is read without an IsDBNull check, so each resume row is
                    // expected to hold all eight values, including both dates.
                    userResume.UserId = dataReader.GetInt32(1);
                    userResume.Completion = dataReader.GetInt32(2);
                    userResume.CompletionEn = dataReader.GetInt32(3);
                    userResume.CreateDate = dataReader.GetDateTime(4);
                    userResume.UpdateDate = dataReader.GetDateTime(5);
                    userResume.SearchStatus = dataReader.GetInt32(6);
                    userResume.BrowseCount = dataReader.GetInt32(7);
                    return userResume;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 通过简历ID获取用户ID
        /// </summary>
        /// <param name="id">简历ID</param>
        public int GetUserId(int id)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Looks up the owner of a resume, for example before checking that a resume id passed
            // in belongs to the current user.
            string sqlCommand = "SELECT user_id FROM t_user_resume WHERE id=@id";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            db.AddParameter(dbCommand, "@id", DbType.Int32, ParameterDirection.Input, "id", DataRowVersion.Current, id);
            // ExecuteScalar returns null when no row matches, which becomes 0; otherwise the value
            // is parsed from its text form, so user_id 42 gives "42" and then 42.
            object objId = db.ExecuteScalar(dbCommand);
            if (objId == null)
            {
                return 0;
            }
            return int.Parse(objId.ToString());
        }

        /// <summary>
        /// 获得用户简历ID
        /// </summary>
        /// <param name="userId">用户ID</param>
        public int GetRsumeId(int userId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // TOP 1 limits the result to one of the user's resume ids; the query gives no ORDER BY
            // to choose among several.
            string sqlCommand = "SELECT TOP 1 id FROM t_user_resume WHERE user_id = @user_id";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            // AddInParameter is the shorter form of the named input parameter written out in full
            // elsewhere.
            db.AddInParameter(dbCommand, "@user_id", DbType.Int32, userId);
            int id = (int)db.ExecuteScalar(dbCommand);
            return id;
        }

        /// <summary>
        /// 通过用户ID获得简历列表信息
        /// </summary>
        /// <param name="userId">用户ID</param>
        public List<Garlavik.Portal.Model.UserResume> GetList(int userId)
        {
            // The list exists before the query runs, so a user with no resumes gets an empty list
            // rather than null.
            List<Garlavik.Portal.Model.UserResume> list = new List<Garlavik.Portal.Model.UserResume>();
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "SELECT id,user_id,completion,completion_en,create_date,update_date,search_status,browse_count FROM t_user_resume WHERE user_id = @userId";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            // The parameter is named @userId to match this statement, not @user_id as in the other
            // methods.
            db.AddParameter(dbCommand, "@userId", DbType.Int32, ParameterDirection.Input, "user_id", DataRowVersion.Current, userId);
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    list.Add(new Garlavik.Portal.Model.UserResume
                    {
                        Id = dataReader.GetInt32(0),
                        UserId = dataReader.GetInt32(1),
                        Completion=dataReader.GetInt32(2),
                        CompletionEn = dataReader.GetInt32(3),
                        CreateDate = dataReader.GetDateTime(4),
                        UpdateDate = dataReader.GetDateTime(5),
                        SearchStatus = dataReader.GetInt32(6),
                        BrowseCount = dataReader.GetInt32(7)
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// 创建简历
        /// </summary>
        /// <returns>简历ID</returns>
        public int Create(Garlavik.Portal.Model.UserResume userResume)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // The insert and SELECT SCOPE_IDENTITY() run as one batch, so the scalar result is the
            // identity value produced by this insert in this scope; the model's Id is not read.
            string sqlCommand = "INSERT INTO t_user_resume (user_id,completion,completion_en,create_date,update_date,search_status,browse_count) VALUES (@user_id,@completion,@completion_en,@create_date,@update_date,@search_status,@browse_count); SELECT SCOPE_IDENTITY();";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            db.AddParameter(dbCommand, "@user_id", DbType.Int32, ParameterDirection.Input, "user_id", DataRowVersion.Current, userResume.UserId);
            db.AddParameter(dbCommand, "@completion", DbType.Int32, ParameterDirection.Input, "completion", DataRowVersion.Current, userResume.Completion);
            db.AddParameter(dbCommand, "@completion_en", DbType.Int32, ParameterDirection.Input, "completion_en", DataRowVersion.Current, userResume.CompletionEn);
            // Both dates come from the model, so the caller sets create_date and update_date
            // rather than the database.
            db.AddParameter(dbCommand, "@create_date", DbType.DateTime, ParameterDirection.Input, "create_date", DataRowVersion.Current, userResume.CreateDate);
            db.AddParameter(dbCommand, "@update_date", DbType.DateTime, ParameterDirection.Input, "update_date", DataRowVersion.Current, userResume.UpdateDate);
            db.AddParameter(dbCommand, "@search_status", DbType.Int32, ParameterDirection.Input, "search_status", DataRowVersion.Current, userResume.SearchStatus);
            db.AddParameter(dbCommand, "@browse_count", DbType.Int32, ParameterDirection.Input, "browse_count", DataRowVersion.Current, userResume.BrowseCount);
            object id = db.ExecuteScalar(dbCommand);
            // SCOPE_IDENTITY() yields a numeric value rather than an int, so Convert.ToInt32 is
            // used instead of a cast.
            return Convert.ToInt32(id);
        }

        /// <summary>
        /// 更新简历
        /// </summary>
        /// <param name="userResume">用户简历的Model类</param>
        /// <returns>bool</returns>
        public bool Update(Garlavik.Portal.Model.UserResume userResume)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // create_date is left unchanged and user_id only filters, together with id, so a
            // resume that belongs to another user is not touched and the method returns false.
            string sqlCommand = "UPDATE t_user_resume SET completion=@completion,completion_en=@completion_en,update_date=@update_date,search_status=@search_status,browse_count=@browse_count WHERE id=@id AND user_id=@user_id";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            db.AddParameter(dbCommand, "@completion", DbType.Int32, ParameterDirection.Input, "completion", DataRowVersion.Current, userResume.Completion);
            db.AddParameter(dbCommand, "@completion_en", DbType.Int32, ParameterDirection.Input, "completion_en", DataRowVersion.Current, userResume.CompletionEn);
            db.AddParameter(dbCommand, "@update_date", DbType.DateTime, ParameterDirection.Input, "update_date", DataRowVersion.Current, userResume.UpdateDate);
            db.AddParameter(dbCommand, "@search_status", DbType.Int32, ParameterDirection.Input, "search_status", DataRowVersion.Current, userResume.SearchStatus);
            db.AddParameter(dbCommand, "@browse_count", DbType.Int32, ParameterDirection.Input, "browse_count", DataRowVersion.Current, userResume.BrowseCount);
            db.AddParameter(dbCommand, "@id", DbType.Int32, ParameterDirection.Input, "id", DataRowVersion.Current, userResume.Id);
            db.AddParameter(dbCommand, "@user_id", DbType.Int32, ParameterDirection.Input, "user_id", DataRowVersion.Current, userResume.UserId);
            // True only when exactly one row was updated.
            int i = db.ExecuteNonQuery(dbCommand);
            if (i == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 刷新简历更新时间
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="resumeId">简历ID</param>
        public bool RefreshUpdateDate(int userId, int resumeId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // The new timestamp comes from the database server's GETDATE(), not from the
            // application's clock or the model.
            string sqlCommand = "UPDATE t_user_resume SET update_date = Getdate() WHERE user_id = @user_id AND id = @id";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            db.AddInParameter(dbCommand, "@user_id", DbType.Int32, userId);
            db.AddInParameter(dbCommand, "@id", DbType.Int32, resumeId);
            int i = db.ExecuteNonQuery(dbCommand);
            if (i == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// 删除简历
        /// </summary>
        public bool Delete(int userId, int resumeId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Removes only the t_user_resume row; a resume id paired with the wrong user deletes
            // nothing and returns false. Note the argument order is userId first, then resumeId.
            string sqlCommand = "DELETE FROM t_user_resume WHERE id=@id AND user_id=@user_id";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            db.AddParameter(dbCommand, "@id", DbType.Int32, ParameterDirection.Input, "id", DataRowVersion.Current, resumeId);
            db.AddParameter(dbCommand, "@user_id", DbType.Int32, ParameterDirection.Input, "user_id", DataRowVersion.Current, userId);
            int i = db.ExecuteNonQuery(dbCommand);
            if (i == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除简历 包括简历相关的数据
        /// </summary>
        public bool Delete(int resumeId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "p_DeleteResume";
            // Runs p_DeleteResume with the resume id; ExecuteScalar returns the first column of
            // the first row the procedure yields.
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            db.AddInParameter(dbCommand, "@ResumeId", DbType.Int32, resumeId);
            // A result of 0 is treated as success and any other value gives false.
            int i = (int)db.ExecuteScalar(dbCommand);
            if (i == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 判断简历是否存在
        /// </summary>
        public bool IsExist(int resumeId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // True only when exactly one row has this id; 0 means no such resume.
            string sqlCommand = "SELECT COUNT(*) FROM t_user_resume WHERE id=@id";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            db.AddParameter(dbCommand, "@id", DbType.Int32, ParameterDirection.Input, "id", DataRowVersion.Current, resumeId);
            int i = (int)db.ExecuteScalar(dbCommand);
            if (i == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获得简历数量
        /// </summary>
        /// <param name="userId">用户ID</param>
        public int GetCount(int userId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // COUNT(*) returns an int, so the cast holds and a user with no resumes gets 0.
            string sqlCommand = "SELECT COUNT(*) FROM t_user_resume WHERE user_id = @user_id";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            db.AddInParameter(dbCommand, "@user_id", DbType.Int32, userId);
            return (int)db.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// 设置简历的完整度
        /// </summary>
        public bool SetResumeCompletion(int resumeId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "p_SetResumeCompletion";
            // Asks p_SetResumeCompletion to set the completion for this resume; the method returns
            // true only when the procedure's scalar result is 1.
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            db.AddInParameter(dbCommand, "@resumeId", DbType.Int32, resumeId);
            int i = (int)db.ExecuteScalar(dbCommand);
            return i == 1;
        }
    }
}

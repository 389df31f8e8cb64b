/*
 * Stores and retrieves users' help letters in the t_UserApplyLetter table. Each method gets the
 * default Database, runs one parameterised SQL command and maps columns by ordinal onto
 * Model.UserApplyLetter. Lookups return null or an empty list when nothing matches, and writes
 * return true only when exactly one row was affected. Update requires both the letter Id and the
 * owner's UserId to match, while Delete uses the Id alone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Garlavik.Portal.Model;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;

namespace Garlavik.Portal.DAL
{
    /// <summary>
    /// 用户的求助信
    /// </summary>
    public class UserApplyLetter
    {
        /// <summary>
        /// 创建用户的求助信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Create(Model.UserApplyLetter model)
        {
            // Only UserId, Title and Text are written; Id and AddDate come from the table itself,
            // so model.Id and model.AddDate are ignored here.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = "INSERT INTO t_UserApplyLetter (UserId,Title,Text) VALUES (@UserId,@Title,@Text)";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbc, "@UserId", DbType.Int32, model.UserId);
            db.AddInParameter(dbc, "@Title", DbType.String, model.Title);
            db.AddInParameter(dbc, "@Text", DbType.String, model.Text);
            int result = db.ExecuteNonQuery(dbc);
            return result == 1;
        }

        /// <summary>
        /// 通过ID获取求助信
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Model.UserApplyLetter Get(int id)
        {
            // Returns null when no letter has this Id. Title and Text are read without a null
            // check, so they must hold values.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = "SELECT Id,UserId,Title,Text,AddDate FROM t_UserApplyLetter WHERE Id = @Id";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbc, "@Id", DbType.Int32, id);
            using (var reader = db.ExecuteReader(dbc))
            {
                if (reader.Read())
                {
                    Model.UserApplyLetter model = new Model.UserApplyLetter();
                    model.Id = reader.GetInt32(0);
                    model.UserId = reader.GetInt32(1);
                    model.Title = reader.GetString(2);
                    model.Text = reader.GetString(3);
                    model.AddDate = reader.GetDateTime(4);
                    return model;
                }
                return null;
            }


        }

        /// <summary>
        /// 获取用户的求助信列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<Model.UserApplyLetter>GetList(int userId)
        {
            // Returns an empty list, not null, when the user has no letters. There is no ORDER BY,
            // so rows arrive in whatever order the database returns them.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = "SELECT Id,UserId,Title,Text,AddDate FROM t_UserApplyLetter WHERE UserId = @UserId";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbc, "@UserId", DbType.Int32, userId);
            List<Model.UserApplyLetter> result = new List<Model.UserApplyLetter>();
            using (var reader = db.ExecuteReader(dbc))
            {
                while (reader.Read())
                {
                    result.Add(new Model.UserApplyLetter()
                    {
                        Id = reader.GetInt32(0),
                        UserId = reader.GetInt32(1),
                        Title = reader.GetString(2),
                        Text = reader.GetString(3),
                        AddDate = reader.GetDateTime(4)
                    });
                }
                return result;
            }


        }

        /// <summary>
        /// 修改用户求助信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Update(Model.UserApplyLetter model)
        {
            // Changes a letter only when both Id and UserId match, so a letter can be edited only
            // under its owner's UserId. A wrong pairing changes nothing and returns false.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = "UPDATE t_UserApplyLetter SET Title = @Title ,Text = @Text WHERE Id = @Id AND UserId = @UserId";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbc, "@Title", DbType.String, model.Title);
            db.AddInParameter(dbc, "@Text", DbType.String, model.Text);
            db.AddInParameter(dbc, "@Id", DbType.Int32, model.Id);
            db.AddInParameter(dbc, "@UserId", DbType.Int32, model.UserId);
            int result = db.ExecuteNonQuery(dbc);
            return result == 1;

        }


        /// <summary>
        /// 删除用户求助信
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            // Deletes by letter Id without checking the owner, and returns false when no row has
            // this Id.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = "DELETE FROM t_UserApplyLetter WHERE Id = @Id";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbc, "@Id", DbType.Int32, id);
            int result = db.ExecuteNonQuery(dbc);
            return result == 1;
        }
    }
}

/*
 * Reads and writes rows of the t_UserAccount table through the Enterprise Library data block, with
 * one short command per method. Each method gets the configured default Database from
 * DatabaseFactory, builds a parameterised SQL text command and runs it. It then maps result
 * columns by ordinal onto Model.UserAccount, or returns a single value. Write methods report
 * success only when exactly one row was affected. The methods share no instance state, so they can
 * be called in any order. Create and SignedUpdate store each IP both as dotted text and as the
 * number StringIPToInt derives from it.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Garlavik.Portal.Model;
using System.Text.RegularExpressions;


namespace Garlavik.Portal.DAL
{
    /// <summary>
    /// 用户账户数据访问接口
    /// </summary>
    public class UserAccount
    {
        /// <summary>
        /// Counts the rows holding this email and returns true only when the count is exactly 1, so
        /// no match gives false.
        /// </summary>
        public bool IsEmailExist(string email)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sql = @"SELECT COUNT(*) FROM t_UserAccount WHERE Email=@Email";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddParameter(dbc, "@Email", DbType.String, ParameterDirection.Input, "Email", DataRowVersion.Current, email);

            int result = (int)db.ExecuteScalar(dbc);
            return result == 1;
        }

        /// <summary>
        /// Loads the full account for an email, including Password and ValidateKey, or returns null
        /// when no row matches. Only the first row read is used.
        /// </summary>
        public Model.UserAccount Get(string email)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sql = @"SELECT Id,Email,RegDate,RegIp,LastLoginDate,LastLoginIp,LoginTimes,IsValidate,State,Remark,Password,ValidateKey FROM t_UserAccount WHERE Email=@Email";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddParameter(dbc, "@Email", DbType.String, ParameterDirection.Input, "Email", DataRowVersion.Current, email);


            using (var reader = db.ExecuteReader(dbc))
            {
                if (reader.Read())
                {
                    Model.UserAccount user = new Model.UserAccount();

                    // These ordinals follow the SELECT column order above, so adding or reordering
                    // columns in the query means changing every index here. Only Remark is checked
                    // for DBNull; the other columns must hold values for these typed getters to
                    // succeed.
                    user.Id = reader.GetInt32(0);
                    user.Email = reader.GetString(1);
                    user.RegDate = reader.GetDateTime(2);
                    user.RegIp = reader.GetString(3);
                    user.LastLoginDate = reader.GetDateTime(4);
                    user.LastLoginIp = reader.GetString(5);
                    user.LoginTimes = reader.GetInt32(6);
                    user.IsValidate = reader.GetInt32(7);
                    user.State = reader.GetInt32(8);
                    user.Remark = reader.IsDBNull(9) ? null : reader.GetString(9);
                    user.Password = reader.GetString(10);
                    user.ValidateKey = reader.GetString(11);
                    return user;
                }
                return null;
            }
        }

        /// <summary>
        /// 创建新用户账户
        /// </summary>
        /// <param name="email"></param>
        /// <param name="password"></param>
        /// <param name="ip"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public bool Create(string email, string password, string ip, string guid)
        {
            // Inserts a new account, and the single ip argument fills both the registration and
            // the last-login columns, each as text and as StringIPToInt's number. Columns not
            // listed here, such as Id, RegDate, LoginTimes, IsValidate and State, take whatever
            // values the table itself supplies.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = @"INSERT INTO t_UserAccount (Email, Password, RegIp, RegIpAddress, LastLoginIp, LastLoginIpAddress, ValidateKey) VALUES (@Email, @Password, @RegIp, @RegIpAddress, @LastLoginIp, @LastLoginIpAddress,@ValidateKey)";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddParameter(dbc, "@Email", DbType.String, ParameterDirection.Input, "Email", DataRowVersion.Current, email);
            db.AddParameter(dbc, "@Password", DbType.String, ParameterDirection.Input, "Password", DataRowVersion.Current, password);
            db.AddParameter(dbc, "@RegIp", DbType.String, ParameterDirection.Input, "RegIp", DataRowVersion.Current, ip);
            // An ip that fails IsIp is stored as 0 in the numeric column, while the text column
            // keeps the raw string.
            db.AddParameter(dbc, "@RegIpAddress", DbType.Int64, ParameterDirection.Input, "RegIpAddress", DataRowVersion.Current, StringIPToInt(ip));
            db.AddParameter(dbc, "@LastLoginIp", DbType.String, ParameterDirection.Input, "LastLoginIp", DataRowVersion.Current, ip);
            db.AddParameter(dbc, "@LastLoginIpAddress", DbType.Int64, ParameterDirection.Input, "LastLoginIpAddress", DataRowVersion.Current, StringIPToInt(ip));
            db.AddParameter(dbc, "@ValidateKey", DbType.String, ParameterDirection.Input, "ValidateKey", DataRowVersion.Current, guid);
            int result = db.ExecuteNonQuery(dbc);
            return result == 1;
        }

        /// <summary>
        /// 验证用户登录
        /// </summary>
        /// <param name="email"></param>
        /// <param name="password"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool Validate(string email, string password, out Model.UserAccount user)
        {
            // Matches on email and password together, comparing the password exactly as passed. On
            // a match the account comes back through user; otherwise user is null and the result
            // is false.
            Database db = DatabaseFactory.CreateDatabase();
            // Password and ValidateKey are not selected, so the returned object leaves those two
            // properties at their defaults.
            string sql = @"SELECT Id,Email,RegDate,RegIp,LastLoginDate,LastLoginIp,LoginTimes,IsValidate,State,Remark FROM t_UserAccount WHERE Email=@Email AND Password=@Password";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddParameter(dbc, "@Email", DbType.String, ParameterDirection.Input, "Email", DataRowVersion.Current, email);
            db.AddParameter(dbc, "@Password", DbType.String, ParameterDirection.Input, "Password", DataRowVersion.Current, password);

            using (var reader = db.ExecuteReader(dbc))
            {
                if (reader.Read())
                {
                    Model.UserAccount u = new Model.UserAccount();
                    u.Id = reader.GetInt32(0);
                    u.Email = reader.GetString(1);
                    u.RegDate = reader.GetDateTime(2);
                    u.RegIp = reader.GetString(3);
                    u.LastLoginDate = reader.GetDateTime(4);
                    u.LastLoginIp = reader.GetString(5);
                    u.LoginTimes = reader.GetInt32(6);
                    u.IsValidate = reader.GetInt32(7);
                    u.State = reader.GetInt32(8);
                    u.Remark = reader.IsDBNull(9) ? null : reader.GetString(9);
                    user = u;
                    return true;
                }
                user = null;
                return false;
            }
        }

        /// <summary>
        /// 验证用户登录
        /// </summary>
        /// <param name="id"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool Validate(int id, string password)
        {
            // Only checks whether a row exists with both this Id and this password; the row's
            // content is never read.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = @"SELECT Id,Password FROM t_UserAccount WHERE Id=@Id AND Password=@Password";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddParameter(dbc, "@Id", DbType.String, ParameterDirection.Input, "Id", DataRowVersion.Current, id);
            db.AddParameter(dbc, "@Password", DbType.String, ParameterDirection.Input, "Password", DataRowVersion.Current, password);

            using (var reader = db.ExecuteReader(dbc))
            {
                if (reader.Read())
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 用户登录后的更新
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool SignedUpdate(Model.UserAccount user)
        {
            // Records a login by storing the last-login IP (text and numeric) and the date taken
            // from user. LoginTimes is incremented by the SQL itself, so the LoginTimes value on
            // user is ignored.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = @"UPDATE t_UserAccount SET LastLoginIp=@LastLoginIp,LastLoginDate=@LastLoginDate,LastLoginIpAddress=@LastLoginIpAddress,LoginTimes=LoginTimes+1 WHERE Id=@Id";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddParameter(dbc, "@LastLoginIp", DbType.String, ParameterDirection.Input, "LastLoginIp", DataRowVersion.Current, user.LastLoginIp);
            db.AddParameter(dbc, "@LastLoginIpAddress", DbType.Int64, ParameterDirection.Input, "LastLoginIpAddress", DataRowVersion.Current, StringIPToInt(user.LastLoginIp));
            db.AddParameter(dbc, "@Id", DbType.Int32, ParameterDirection.Input, "Id", DataRowVersion.Current, user.Id);
            db.AddParameter(dbc, "@LastLoginDate", DbType.DateTime, ParameterDirection.Input, "LastLoginDate", DataRowVersion.Current, user.LastLoginDate);
            int result = db.ExecuteNonQuery(dbc);
            return result == 1;
        }

        /// <summary>
        /// 修改用户信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="email"></param>
        /// <param name="newEmail"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        public bool Update(int id, string email, string newEmail, string newPassword)
        {
            // Overwrites both Email and Password on the row with this Id. It returns false when no
            // row has that Id.
            string sql = @"UPDATE t_UserAccount SET Email=@NewEmail,Password=@Password WHERE Id=@Id";
            Database db = DatabaseFactory.CreateDatabase();
            var dbc = db.GetSqlStringCommand(sql);
            db.AddParameter(dbc, "@Id", DbType.Int32, ParameterDirection.Input, "Id", DataRowVersion.Current, id);
            db.AddParameter(dbc, "@Email", DbType.String, ParameterDirection.Input, "Email", DataRowVersion.Current, email);
            db.AddParameter(dbc, "@NewEmail", DbType.String, ParameterDirection.Input, "Email", DataRowVersion.Current, newEmail);
            db.AddParameter(dbc, "@Password", DbType.String, ParameterDirection.Input, "Password", DataRowVersion.Current, newPassword);
            int result = db.ExecuteNonQuery(dbc);
            return result == 1;
        }

        /// <summary>
        /// 修改登录邮箱
        /// </summary>
        /// <param name="id"></param>
        /// <param name="newEmail"></param>
        public bool UpdateEmail(int id, string newEmail)
        {
            // Changes only the login email of the account with this Id.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = @"UPDATE t_UserAccount SET Email=@NewEmail WHERE Id=@Id";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddParameter(dbc, "@Id", DbType.Int32, ParameterDirection.Input, "Id", DataRowVersion.Current, id);
            db.AddParameter(dbc, "@NewEmail", DbType.String, ParameterDirection.Input, "Email", DataRowVersion.Current, newEmail);
            int result = db.ExecuteNonQuery(dbc);
            return result == 1;
        }
        /// <summary>
        /// 修改登陆密码
        /// </summary>
        /// <param name="id"></param>
        /// <param name="Pwd"></param>
        public bool Update(int id, string Pwd)
        {
            // Replaces only the password for this Id, storing Pwd exactly as passed.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = @"UPDATE t_UserAccount SET Password=@Password WHERE Id=@Id";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddParameter(dbc, "@Id", DbType.Int32, ParameterDirection.Input, "Id", DataRowVersion.Current, id);
            db.AddParameter(dbc, "@Password", DbType.String, ParameterDirection.Input, "Password", DataRowVersion.Current, Pwd);
            int result = db.ExecuteNonQuery(dbc);
            return result == 1;
        }

        /// <summary>
        /// 修改密码和验证码
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Update(Model.UserAccount model)
        {
            // Replaces Password and ValidateKey only when model's Id and Email both match the same
            // row. An email that doesn't match leaves the row untouched and returns false.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = @"UPDATE t_UserAccount SET Password=@Password,ValidateKey=@ValidateKey WHERE Id=@Id AND Email=@Email";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbc, "@Id", DbType.Int32, model.Id);
            db.AddInParameter(dbc, "@Email", DbType.String, model.Email);
            db.AddInParameter(dbc, "@ValidateKey", DbType.String, model.ValidateKey);
            db.AddInParameter(dbc, "Password", DbType.String, model.Password);
            int result = db.ExecuteNonQuery(dbc);
            return result == 1;

        }

        /// <summary>
        /// 修改用户邮箱是否已经验证
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool UpdateValidate(int userId)
        {
            // Marks the account's email as verified by setting IsValidate to 1 for this Id.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = @"UPDATE t_UserAccount SET IsValidate = @IsValidate WHERE Id = @Id";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbc, "@IsValidate", DbType.Int32, 1);
            db.AddInParameter(dbc, "@Id", DbType.Int32, userId);
            int result = db.ExecuteNonQuery(dbc);
            return result == 1;
        }

        /// <summary>
        /// 修改邮箱是否已经验证
        /// </summary>
        /// <param name="email"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public bool UpdateValidate(string email, string guid)
        {
            // Marks the address as verified and replaces ValidateKey with guid, keyed by email
            // rather than Id. Every row with that email is updated, but true comes back only if
            // that was exactly one row.
            Database db = DatabaseFactory.CreateDatabase();
            string sql = @"UPDATE t_UserAccount SET IsValidate = @IsValidate,ValidateKey = @ValidateKey WHERE Email = @Email";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbc, "@IsValidate", DbType.Int32, 1);
            db.AddInParameter(dbc, "@Email", DbType.String, email);
            db.AddInParameter(dbc, "@ValidateKey", DbType.String, guid);
            int result = db.ExecuteNonQuery(dbc);
            return result == 1;
        }

        /// <summary>
        /// 登录次数
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int LoginTimes(int userId)
        {
            // Returns the stored login count, or 0 when no account has this Id. A missing user
            // therefore looks the same as one who has never logged in.
            Database db = DatabaseFactory.CreateDatabase();
            int result = 0;
            string sql = @"SELECT LoginTimes FROM t_UserAccount WHERE Id=@UserId";
            var dbc = db.GetSqlStringCommand(sql);
            db.AddParameter(dbc, "@UserId", DbType.Int32, ParameterDirection.Input, "UserId", DataRowVersion.Current, userId);
            using (var reader = db.ExecuteReader(dbc))
            {
                if (reader.Read())
                {
                    result = reader.GetInt32(0);
                }
                return result;
            }
        }

        /// <summary>
        /// 通过id获取用户邮箱
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetEmail(int id)
        {
            // Returns null when no account has this Id.
            Database db=DatabaseFactory.CreateDatabase();
            string Email = null;
            string sql = @"SELECT Email FROM t_UserAccount WHERE Id=@Id";
            var dbc=db.GetSqlStringCommand(sql);
            db.AddParameter(dbc, "@Id", DbType.Int32, ParameterDirection.Input, "Id", DataRowVersion.Current, id);
            using(var reader=db.ExecuteReader(dbc))
            {
                if (reader.Read())
                {
                    Email= reader.GetString(0);
                }
                return Email;
            }

        }

        /// <summary>
        /// 用户帐号对象
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public Model.UserAccount GetUserAccount(int userid)
        {
            // Loads the account by Id, returning null when it is not found. A DBNull Email or
            // Remark becomes an empty string here, whereas Get leaves a missing Remark as null.
            Model.UserAccount u = null;
            string sql = @"SELECT Email,Id,IsValidate,LastLoginDate,LastLoginIp,LoginTimes,Password,RegDate,RegIp,Remark,State,ValidateKey FROM t_UserAccount WHERE Id =@id";
            Database d = DatabaseFactory.CreateDatabase();
            // The command is disposed by this using block once the reader that depends on it has
            // been closed.
            using (var dbc = d.GetSqlStringCommand(sql))
            {
                d.AddInParameter(dbc, "@id", DbType.Int32, userid);
                using (var reader = d.ExecuteReader(dbc))
                {
                    if (reader.Read())
                    {
                        // These ordinals follow this method's own SELECT list, whose column order
                        // differs from the one in Get.
                        Model.UserAccount user = new Model.UserAccount()
                        {
                            Email = reader.IsDBNull(0) ? "" : reader.GetString(0),
                            Id = reader.GetInt32(1),
                            IsValidate = reader.GetInt32(2),
                            LastLoginDate = reader.GetDateTime(3),
                            LastLoginIp = reader.GetString(4),
                            LoginTimes = reader.GetInt32(5),
                            Password = reader.GetString(6),
                            RegDate = reader.GetDateTime(7),
                            RegIp = reader.GetString(8),
                            Remark = reader.IsDBNull(9) ? "" : reader.GetString(9),
                            State = reader.GetInt32(10),
                            ValidateKey = reader.GetString(11)
                        };
                        u = user;
                    }
                }

            }
            return u;

        }


        #region 检查IP并   转换为32位整型
        /// <summary>
        /// IP 转换为 32位的 4位16进制的整型 
        /// 用32位整型以（XXX.XXX.XXX.XXX）的格式存储
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        private static uint StringIPToInt(string ip)
        {
            if (!IsIp(ip))
            {
                return 0;
            }

            uint ip3, ip2, ip1, ip0;

            var temp = ip.Split('.');

            ip3 = uint.Parse(temp[0]);
            ip2 = uint.Parse(temp[1]);
            ip1 = uint.Parse(temp[2]);
            ip0 = uint.Parse(temp[3]);

            return (ip3 * 256 * 256 * 256) + (ip2 * 256 * 256) + (ip1 * 256) + ip0;

        }
        /// <summary>
        /// 检查ip地址的正确格式
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static bool IsIp(string str)
        {
            // Null or empty input is rejected before the regex runs.
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            // Each of the four groups accepts one to three digits with a value of at most 255, so
            // "256" is rejected because no alternative matches it. The ^ and $ anchors reject any
            // extra text before or after the address.
            return Regex.IsMatch(str, @"^(2[0-5]{2}|2[0-4][0-9]|1?[0-9]{1,2})\.(2[0-5]{2}|2[0-4][0-9]|1?[0-9]{1,2})\.(2[0-5]{2}|2[0-4][0-9]|1?[0-9]{1,2})\.(2[0-5]{2}|2[0-4][0-9]|1?[0-9]{1,2})$", RegexOptions.IgnoreCase);

        }
        #endregion
    }
}

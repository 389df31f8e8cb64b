/*
 * Reads, inserts and updates the single personal-information row each user has in t_user_info,
 * mapping its columns to and from the Model UserInfo object. Each method opens the default
 * configured Database through DatabaseFactory, builds a parameterized SQL text command, runs it
 * and turns the outcome into a model, null or a bool; no state is kept between calls. Get and
 * IsExist look the row up by user_id, Create inserts every column, and Update rewrites either the
 * plain or the _en name and address columns, chosen by a language flag.
 */
using System;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Garlavik.Portal.Model;

namespace Garlavik.Portal.DAL
{
    /// <summary>
    /// Has no fields, so instances can be created freely and methods called in any order; each call
    /// gets its own Database and command.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// 通过用户ID取得用户个人信息
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns>个人信息Model</returns>
        public Garlavik.Portal.Model.UserInfo Get(int userId)
        {
            // CreateDatabase() with no argument returns the default database configured for
            // Enterprise Library, so every method here works against that same configured
            // connection.
            Database db = DatabaseFactory.CreateDatabase();
            // The column order here fixes the ordinals read below: user_id is 0 and is_show_photo
            // is 21. Adding or reordering a column means shifting every reader index that follows.
            string sqlCommand = "SELECT user_id,name,name_en,sex,birthday,marriage,hukou_id,nationality_id,document_type_id,document_number,phone,alternative_phone,country_id,province_id,city_id,address,address_en,postcode,photo,status,work_years,is_show_photo FROM t_user_info WHERE user_id = @user_Id";

            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            // Binds userId as a named Int32 input; the source column and row version arguments are
            // only used by DataAdapter-style updates and play no part in this query.
            db.AddParameter(dbCommand, "@user_id", DbType.Int32, ParameterDirection.Input, "user_id", DataRowVersion.Current, userId);
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                // Only the first row is read; when the user has no row the method returns null, so
                // callers must check before using the result.
                if (dataReader.Read())
                {
                    Garlavik.Portal.Model.UserInfo userInfo;
                    userInfo = new Garlavik.Portal.Model.UserInfo();
                    userInfo.UserId = dataReader.GetInt32(0);
                    // Text columns that may be NULL (name, name_en, alternative_phone, address,
                    // address_en, postcode, photo) become empty strings, so after a read these
                    // model fields never hold null.
                    userInfo.UserName = dataReader.IsDBNull(1) ? "" : dataReader.GetString(1);
                    userInfo.UserNameEn = dataReader.IsDBNull(2) ? "" : dataReader.GetString(2);
                    userInfo.Sex = dataReader.GetInt32(3);
                    // Birthday and the integer columns are read without an IsDBNull check, so the
                    // row is expected to hold values there; reading a NULL with GetDateTime or
                    // GetInt32 throws rather than giving a default.
                    userInfo.BirthDay = dataReader.GetDateTime(4);
                    userInfo.Marriage = dataReader.GetInt32(5);
                    // hukou_id is the one numeric column read as possibly NULL; it maps to a
                    // nullable int, which is the same form Create and Update pass back.
                    userInfo.HuKouId = dataReader.IsDBNull(6) ? (int?)null : dataReader.GetInt32(6);
                    userInfo.NationalityId = dataReader.GetInt32(7);
                    userInfo.DocumentType = dataReader.GetInt32(8);
                    // document_number and phone are read without a NULL check, unlike the other
                    // text columns.
                    userInfo.DocumentNumber = dataReader.GetString(9);
                    userInfo.Phone = dataReader.GetString(10);
                    userInfo.AlternativePhone = dataReader.IsDBNull(11) ? "" : dataReader.GetString(11);
                    userInfo.Country = dataReader.GetInt32(12);
                    userInfo.Province = dataReader.GetInt32(13);
                    userInfo.City = dataReader.GetInt32(14);
                    userInfo.Address = dataReader.IsDBNull(15) ? "" : dataReader.GetString(15);
                    userInfo.AddressEn = dataReader.IsDBNull(16) ? "" : dataReader.GetString(16);
                    userInfo.Postcode = dataReader.IsDBNull(17) ? "" : dataReader.GetString(17);
                    userInfo.PhotoUrl = dataReader.IsDBNull(18) ? "" : dataReader.GetString(18);
                    userInfo.Status = dataReader.GetInt32(19);
                    userInfo.WorkYears = dataReader.GetInt32(20);
                    userInfo.IsShowPhoto = dataReader.GetInt32(21);

                    return userInfo;
                }
                else
                {
                    // No matching row gives null rather than an empty model.
                    return null;
                }
            }
        }

        /// <summary>
        /// 创建用户信息
        /// </summary>
        /// <param name="userInfo">用户信息Model</param>
        /// <returns>bool</returns>
        public bool Create(Garlavik.Portal.Model.UserInfo userInfo)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // T-SQL accepts INSERT without INTO; the column list and the VALUES list must stay in
            // the same order, and each @name must match a parameter added below.
            string sqlCommand = "INSERT t_user_info ";
            sqlCommand += "(user_id,name,name_en,sex,birthday,marriage,hukou_id,nationality_id,document_type_id,document_number,phone,alternative_phone,country_id,province_id,city_id,address,address_en,postcode,photo,status,work_years,is_show_photo) VALUES ";
            sqlCommand += "(@user_id,@name,@name_en,@sex,@birthday,@marriage,@hukou_id,@nationality_id,@document_type_id,@document_number,@phone,@alternative_phone,@country_id,@province_id,@city_id,@address,@address_en,@postcode,@photo,@status,@work_years,@is_show_photo)";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            // user_id comes from the model rather than being generated by the database, so this
            // row shares its key with the user it describes.
            db.AddParameter(dbCommand, "@user_id", DbType.Int32, ParameterDirection.Input, "user_id", DataRowVersion.Current, userInfo.UserId);
            // Null names, document number, alternative phone and addresses are written as empty
            // strings, the same form Get produces for NULL; phone, postcode and photo are passed
            // as given.
            db.AddParameter(dbCommand, "@name", DbType.String, ParameterDirection.Input, "name", DataRowVersion.Current, userInfo.UserName ?? "");
            db.AddParameter(dbCommand, "@name_en", DbType.String, ParameterDirection.Input, "name_en", DataRowVersion.Current, userInfo.UserNameEn ?? "");
            db.AddParameter(dbCommand, "@sex", DbType.Int32, ParameterDirection.Input, "sex", DataRowVersion.Current, userInfo.Sex);
            db.AddParameter(dbCommand, "@birthday", DbType.DateTime, ParameterDirection.Input, "birthday", DataRowVersion.Current, userInfo.BirthDay);
            db.AddParameter(dbCommand, "@marriage", DbType.Int32, ParameterDirection.Input, "marriage", DataRowVersion.Current, userInfo.Marriage);
            // HuKouId is a nullable int and is passed through as it is, whether or not it holds a
            // value.
            db.AddParameter(dbCommand, "@hukou_id", DbType.Int32, ParameterDirection.Input, "hukou_id", DataRowVersion.Current, userInfo.HuKouId);
            db.AddParameter(dbCommand, "@nationality_id", DbType.Int32, ParameterDirection.Input, "nationality_id", DataRowVersion.Current, userInfo.NationalityId);
            db.AddParameter(dbCommand, "@document_type_id", DbType.Int32, ParameterDirection.Input, "document_type_id", DataRowVersion.Current, userInfo.DocumentType);
            db.AddParameter(dbCommand, "@document_number", DbType.String, ParameterDirection.Input, "document_number", DataRowVersion.Current, userInfo.DocumentNumber??"");
            db.AddParameter(dbCommand, "@phone", DbType.String, ParameterDirection.Input, "phone", DataRowVersion.Current, userInfo.Phone);
            db.AddParameter(dbCommand, "@alternative_phone", DbType.String, ParameterDirection.Input, "alternative_phone", DataRowVersion.Current, userInfo.AlternativePhone ?? "");
            db.AddParameter(dbCommand, "@country_id", DbType.Int32, ParameterDirection.Input, "country_id", DataRowVersion.Current, userInfo.Country);
            db.AddParameter(dbCommand, "@province_id", DbType.Int32, ParameterDirection.Input, "province_id", DataRowVersion.Current, userInfo.Province);
            db.AddParameter(dbCommand, "@city_id", DbType.Int32, ParameterDirection.Input, "city_id", DataRowVersion.Current, userInfo.City);
            db.AddParameter(dbCommand, "@address", DbType.String, ParameterDirection.Input, "address", DataRowVersion.Current, userInfo.Address??"");
            db.AddParameter(dbCommand, "@address_en", DbType.String, ParameterDirection.Input, "address_en", DataRowVersion.Current, userInfo.AddressEn??"");
            db.AddParameter(dbCommand, "@postcode", DbType.String, ParameterDirection.Input, "postcode", DataRowVersion.Current, userInfo.Postcode);
            db.AddParameter(dbCommand, "@photo", DbType.String, ParameterDirection.Input, "photo", DataRowVersion.Current, userInfo.PhotoUrl);
            db.AddParameter(dbCommand, "@status", DbType.Int32, ParameterDirection.Input, "status", DataRowVersion.Current, userInfo.Status);
            db.AddParameter(dbCommand, "@work_years", DbType.Int32, ParameterDirection.Input, "work_years", DataRowVersion.Current, userInfo.WorkYears);
            db.AddParameter(dbCommand, "@is_show_photo", DbType.Int32, ParameterDirection.Input, "is_show_photo", DataRowVersion.Current, userInfo.IsShowPhoto);
            // ExecuteNonQuery returns the affected row count; a single-row INSERT reports 1, so
            // true means the row was written and any other count gives false.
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
        ///修改用户信息
        /// </summary>
        /// <param name="userInfo">用户信息Model</param>
        /// <param name="language">当前语言环境</param>
        /// <returns>bool</returns>
        public bool Update(Garlavik.Portal.Model.UserInfo userInfo,int language)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "";
            // language 0 writes name and address; any other value, for example 1, takes the else
            // branch and writes name_en and address_en, leaving the plain pair as it was. All
            // other columns are written in both cases.
            if (language == 0)
            {
                sqlCommand = @"Update t_user_info 
                               SET name=@name,
                               sex=@sex,
                               birthday=@birthday,
                               marriage=@marriage,
                               hukou_id=@hukou_id,
                               nationality_id=@nationality_id,
                               document_type_id=@document_type_id,
                               document_number=@document_number,
                               phone=@phone,
                               alternative_phone=@alternative_phone,
                               country_id=@country_id,
                               province_id=@province_id,
                               city_id=@city_id,
                               address=@address,
                               postcode=@postcode,
                               photo=@photo,
                               status=@status,
                               work_years=@work_years,
                               is_show_photo=@is_show_photo
                               WHERE user_id=@user_id";
            }
            else
            {
                sqlCommand = @"Update t_user_info 
                               SET name_en=@name_en,
                               sex=@sex,
                               birthday=@birthday,
                               marriage=@marriage,
                               hukou_id=@hukou_id,
                               nationality_id=@nationality_id,
                               document_type_id=@document_type_id,
                               document_number=@document_number,
                               phone=@phone,
                               alternative_phone=@alternative_phone,
                               country_id=@country_id,
                               province_id=@province_id,
                               city_id=@city_id,
                               address_en=@address_en,
                               postcode=@postcode,
                               photo=@photo,
                               status=@status,
                               work_years=@work_years,
                               is_show_photo=@is_show_photo
                               WHERE user_id=@user_id";
            }
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            // Both name parameters and both address parameters are bound whatever the language,
            // though the chosen statement refers to only one of each pair; the unreferenced value
            // goes unused.
            db.AddParameter(dbCommand, "@user_id", DbType.Int32, ParameterDirection.Input, "user_id", DataRowVersion.Current, userInfo.UserId);
            // As in Create, null strings are written as empty strings; here phone and photo also
            // get that fallback while postcode is passed as given.
            db.AddParameter(dbCommand, "@name", DbType.String, ParameterDirection.Input, "name", DataRowVersion.Current, userInfo.UserName??"");
            db.AddParameter(dbCommand, "@name_en", DbType.String, ParameterDirection.Input, "name_en", DataRowVersion.Current, userInfo.UserNameEn??"");
            db.AddParameter(dbCommand, "@sex", DbType.Int32, ParameterDirection.Input, "sex", DataRowVersion.Current, userInfo.Sex);
            db.AddParameter(dbCommand, "@birthday", DbType.DateTime, ParameterDirection.Input, "birthday", DataRowVersion.Current, userInfo.BirthDay);
            db.AddParameter(dbCommand, "@marriage", DbType.Int32, ParameterDirection.Input, "marriage", DataRowVersion.Current, userInfo.Marriage);
            db.AddParameter(dbCommand, "@hukou_id", DbType.Int32, ParameterDirection.Input, "hukou", DataRowVersion.Current, userInfo.HuKouId);
            db.AddParameter(dbCommand, "@nationality_id", DbType.Int32, ParameterDirection.Input, "nationality_id", DataRowVersion.Current, userInfo.NationalityId);
            db.AddParameter(dbCommand, "@document_type_id", DbType.Int32, ParameterDirection.Input, "document_type_id", DataRowVersion.Current, userInfo.DocumentType);
            db.AddParameter(dbCommand, "@document_number", DbType.String, ParameterDirection.Input, "document_number", DataRowVersion.Current, userInfo.DocumentNumber??"");
            db.AddParameter(dbCommand, "@phone", DbType.String, ParameterDirection.Input, "phone", DataRowVersion.Current, userInfo.Phone??"");
            db.AddParameter(dbCommand, "@alternative_phone", DbType.String, ParameterDirection.Input, "alternative_phone", DataRowVersion.Current, userInfo.AlternativePhone??"");
            db.AddParameter(dbCommand, "@country_id", DbType.Int32, ParameterDirection.Input, "country_id", DataRowVersion.Current, userInfo.Country);
            db.AddParameter(dbCommand, "@province_id", DbType.Int32, ParameterDirection.Input, "province_id", DataRowVersion.Current, userInfo.Province);
            db.AddParameter(dbCommand, "@city_id", DbType.Int32, ParameterDirection.Input, "city_id", DataRowVersion.Current, userInfo.City);
            db.AddParameter(dbCommand, "@address", DbType.String, ParameterDirection.Input, "address", DataRowVersion.Current, userInfo.Address??"");
            db.AddParameter(dbCommand, "@address_en", DbType.String, ParameterDirection.Input, "address_en", DataRowVersion.Current, userInfo.AddressEn??"");
            db.AddParameter(dbCommand, "@postcode", DbType.String, ParameterDirection.Input, "postcode", DataRowVersion.Current, userInfo.Postcode);
            db.AddParameter(dbCommand, "@photo", DbType.String, ParameterDirection.Input, "photo", DataRowVersion.Current, userInfo.PhotoUrl??"");
            db.AddParameter(dbCommand, "@status", DbType.Int32, ParameterDirection.Input, "status", DataRowVersion.Current, userInfo.Status);
            db.AddParameter(dbCommand, "@work_years", DbType.Int32, ParameterDirection.Input, "work_years", DataRowVersion.Current, userInfo.WorkYears);
            db.AddParameter(dbCommand, "@is_show_photo", DbType.Int32, ParameterDirection.Input, "is_show_photo", DataRowVersion.Current, userInfo.IsShowPhoto);
            // True only when exactly one row matches user_id; if the user has no info row the
            // count is 0 and the method returns false without inserting anything.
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
        /// 判断个人信息是否已经存在
        /// </summary>
        /// <param name="userId">用户ID</param>
        public bool IsExist(int userId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // Counts the user's rows so that none can be told apart from present.
            string sqlCommand = "SELECT COUNT(*) FROM t_user_info WHERE user_id=@user_id";
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCommand);
            db.AddParameter(dbCommand, "@user_id", DbType.Int32, ParameterDirection.Input, "user_id", DataRowVersion.Current, userId);
            // COUNT(*) comes back as an int, so the direct cast holds; the result is true only for
            // a count of exactly 1, so both 0 and 2 give false.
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

    }
}

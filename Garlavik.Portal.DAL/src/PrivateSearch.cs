/*
 * Stores and reads saved job searches in t_PrivateSearch. Each row holds one user's search
 * criteria plus the BookPeriod, IsBook, SendCount, ValidTime, IsAlertToDate, BookEndDate and
 * LastSendDate columns. Every method creates the default Enterprise Library database, builds one
 * parameterised SQL text command and runs it once, so no state is shared and the methods can be
 * called in any order. Create, Delete, Update and UpdateBook report success only when exactly one
 * row is affected. The two readers map columns by ordinal into Garlavik.Portal.Model.PrivateSearch
 * objects, and the count queries unbox the COUNT scalar. Update and UpdateBook match on both Id
 * and UserId, so a row changes only for its owning user.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;

/**
 * 私密搜索
 * */

namespace Garlavik.Portal.DAL
{

    /// <summary>
    /// Stateless data-access class: it has no fields, and each call opens its own command through
    /// DatabaseFactory, so one instance can be reused freely.
    /// </summary>
    public class PrivateSearch
    {
        /// <summary>
        /// 创建.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Create(Garlavik.Portal.Model.PrivateSearch model)
        {
            // With no name argument, CreateDatabase returns the database configured as the default
            // in the Enterprise Library data configuration.
            Database database = DatabaseFactory.CreateDatabase();
            // Columns and placeholders are paired by position, 25 of each. Id and UpdateDate are
            // not supplied here, so their values for a new row come from the table itself. The
            // fifth-from-last placeholder is @IsAlterToDate while its column is IsAlertToDate; the
            // parameter added below must use the placeholder spelling.
            string strSql = "INSERT INTO t_PrivateSearch("
                           + "UserId,SearchName,IssueTime,ExperienceYear,JobIndustry,JobLocation,JobTitle,CompanyName,"
                           + "MonthlyPay,Degree,CompanySize,JobType,CompanyType,WithoutTheWords,"
                           + "LeastOneWord,ExactPhrase,AllTheWords,JobSource,BookPeriod,SendCount,ValidTime,"
                           + "IsBook,IsAlertToDate,BookEndDate,LastSendDate)"
                            + "VALUES("
                           + "@UserId,@SearchName,@IssueTime,@ExperienceYear,@JobIndustry,@JobLocation,@JobTitle,@CompanyName,"
                           + "@MonthlyPay,@Degree,@CompanySize,@JobType,@CompanyType,@WithoutTheWords,"
                           + "@LeastOneWord,@ExactPhrase,@AllTheWords,@JobSource,@BookPeriod,@SendCount,@ValidTime,"
                           + "@IsBook,@IsAlterToDate,@BookEndDate,@LastSendDate)";
            // GetSqlStringCommand wraps the text as a CommandType.Text command; values reach the
            // server only through the parameters added next, never by string concatenation.
            DbCommand dbCommnad = database.GetSqlStringCommand(strSql);
            // The sourceColumn and DataRowVersion arguments matter only when a command is used
            // with a DataSet adapter; here every value is passed directly from the model.
            database.AddParameter(dbCommnad, "@UserId", DbType.Int32, ParameterDirection.Input, "UserId", DataRowVersion.Current, model.UserId);
            database.AddParameter(dbCommnad, "@SearchName", DbType.String, ParameterDirection.Input, "SearchName", DataRowVersion.Current, model.SearchName);
            database.AddParameter(dbCommnad, "@IssueTime", DbType.String, ParameterDirection.Input, "IssueTime", DataRowVersion.Current, model.IssueTime);
            database.AddParameter(dbCommnad, "@ExperienceYear", DbType.String, ParameterDirection.Input, "ExperienceYear", DataRowVersion.Current, model.ExperienceYear);
            database.AddParameter(dbCommnad, "@JobIndustry", DbType.String, ParameterDirection.Input, "JobIndustry", DataRowVersion.Current, model.JobIndustry);
            database.AddParameter(dbCommnad, "@JobLocation", DbType.String, ParameterDirection.Input, "JobLocation", DataRowVersion.Current, model.JobLocation);
            database.AddParameter(dbCommnad, "@JobTitle", DbType.String, ParameterDirection.Input, "JobTitle", DataRowVersion.Current, model.JobTitle);
            database.AddParameter(dbCommnad, "@CompanyName", DbType.String, ParameterDirection.Input, "CompanyName", DataRowVersion.Current, model.CompanyName);
            database.AddParameter(dbCommnad, "@MonthlyPay", DbType.String, ParameterDirection.Input, "MonthlyPay", DataRowVersion.Current, model.MonthlyPay);
            database.AddParameter(dbCommnad, "@Degree", DbType.String, ParameterDirection.Input, "Degree", DataRowVersion.Current, model.Degree);
            database.AddParameter(dbCommnad, "@CompanySize", DbType.String, ParameterDirection.Input, "CompanySize", DataRowVersion.Current, model.CompanySize);
            database.AddParameter(dbCommnad, "@JobType", DbType.String, ParameterDirection.Input, "JobType", DataRowVersion.Current, model.JobType);
            database.AddParameter(dbCommnad, "@CompanyType", DbType.String, ParameterDirection.Input, "CompanyType", DataRowVersion.Current, model.CompanyType);
            database.AddParameter(dbCommnad, "@WithoutTheWords", DbType.String, ParameterDirection.Input, "WithoutTheWords", DataRowVersion.Current, model.WithoutTheWords);
            database.AddParameter(dbCommnad, "@LeastOneWord", DbType.String, ParameterDirection.Input, "LeastOneWord", DataRowVersion.Current, model.LeastOneWord);
            database.AddParameter(dbCommnad, "@ExactPhrase", DbType.String, ParameterDirection.Input, "ExactPhrase", DataRowVersion.Current, model.ExactPhrase);
            database.AddParameter(dbCommnad, "@AllTheWords", DbType.String, ParameterDirection.Input, "AllTheWords", DataRowVersion.Current, model.AllTheWords);
            database.AddParameter(dbCommnad, "@JobSource", DbType.String, ParameterDirection.Input, "JobSource", DataRowVersion.Current, model.JobSource);
            database.AddParameter(dbCommnad, "@BookPeriod", DbType.Int32, ParameterDirection.Input, "BookPeriod", DataRowVersion.Current, model.BookPeriod);
            database.AddParameter(dbCommnad, "@SendCount", DbType.Int32, ParameterDirection.Input, "SendCount", DataRowVersion.Current, model.SendCount);
            database.AddParameter(dbCommnad, "@ValidTime", DbType.Int32, ParameterDirection.Input, "ValidTime", DataRowVersion.Current, model.ValidTime);
            database.AddParameter(dbCommnad, "@IsBook", DbType.Int32, ParameterDirection.Input, "IsBook", DataRowVersion.Current, model.IsBook);
            // The parameter name must stay @IsAlterToDate to match the SQL placeholder; only the
            // sourceColumn argument carries the real column name IsAlertToDate.
            database.AddParameter(dbCommnad, "@IsAlterToDate", DbType.Int32, ParameterDirection.Input, "IsAlertToDate", DataRowVersion.Current, model.IsAlterToDate);
            database.AddParameter(dbCommnad, "@BookEndDate", DbType.DateTime, ParameterDirection.Input, "BookEndDate", DataRowVersion.Current, model.BookEndDate);
            database.AddParameter(dbCommnad, "@LastSendDate", DbType.DateTime, ParameterDirection.Input, "LastSendDate", DataRowVersion.Current, model.LastSendDate);
            // ExecuteNonQuery returns the number of rows the INSERT affected.
            int result = database.ExecuteNonQuery(dbCommnad);

            // A single-row INSERT normally reports 1, so any other count is treated as failure.
            return result == 1 ? true : false;
        }

        /// <summary>
        /// 获取单条.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Garlavik.Portal.Model.PrivateSearch Get(int id)
        {
            // Each call builds a fresh Database object from configuration; nothing is cached
            // between calls.
            Database database = DatabaseFactory.CreateDatabase();
            // The order of this column list fixes the reader ordinals used below: Id is 0,
            // UpdateDate is 23, IsAlertToDate is 24, BookEndDate is 25 and LastSendDate is 26.
            // Inserting or reordering a column here shifts every later index in the mapping.
            string strSql = "SELECT [Id],[UserId],[SearchName],[IssueTime],[ExperienceYear],[JobIndustry],[JobLocation],[JobTitle],"
                            + "[CompanyName],[MonthlyPay],[Degree],[CompanySize],"
                            + "[JobType],[CompanyType],[WithoutTheWords],"
                            + "[LeastOneWord],[ExactPhrase],[AllTheWords],[JobSource],[BookPeriod],[IsBook],"
                            + "[ValidTime],[SendCount],[UpdateDate],"
                            + "[IsAlertToDate],[BookEndDate],[LastSendDate] FROM t_PrivateSearch WHERE Id = @Id";
            DbCommand dbCommand = database.GetSqlStringCommand(strSql);
            // The id is bound as an Int32 parameter, so the WHERE clause compares against a typed
            // value.
            database.AddParameter(dbCommand, "@Id", DbType.Int32, ParameterDirection.Input, "Id", DataRowVersion.Current, id);
            // The using block disposes the reader, and with it the connection the reader holds, on
            // either return path.
            using (IDataReader dr = database.ExecuteReader(dbCommand))
            {
                // Only the first row is read. Id is expected to identify one row, and any further
                // rows are ignored.
                if (dr.Read())
                {
                    // Only BookEndDate and LastSendDate are checked with IsDBNull and become null
                    // DateTime? values. Every other column is read with a typed getter that
                    // expects a non-null value of that type, for example GetString at 2 for
                    // SearchName and GetInt32 at 19 for BookPeriod.
                    return new Garlavik.Portal.Model.PrivateSearch()
                    {
                        Id = dr.GetInt32(0),
                        UserId = dr.GetInt32(1),
                        SearchName = dr.GetString(2),
                        IssueTime = dr.GetString(3),
                        ExperienceYear = dr.GetString(4),
                        JobIndustry = dr.GetString(5),
                        JobLocation = dr.GetString(6),
                        JobTitle = dr.GetString(7),
                        CompanyName = dr.GetString(8),
                        MonthlyPay = dr.GetString(9),
                        Degree = dr.GetString(10),
                        CompanySize = dr.GetString(11),
                        JobType = dr.GetString(12),
                        CompanyType = dr.GetString(13),
                        WithoutTheWords = dr.GetString(14),
                        LeastOneWord = dr.GetString(15),
                        ExactPhrase = dr.GetString(16),
                        AllTheWords = dr.GetString(17),
                        JobSource = dr.GetString(18),
                        BookPeriod = dr.GetInt32(19),
                        IsBook = dr.GetInt32(20),
                        ValidTime = dr.GetInt32(21),
                        SendCount = dr.GetInt32(22),
                        UpdateDate = dr.GetDateTime(23),
                        IsAlterToDate = dr.GetInt32(24),
                        BookEndDate = dr.IsDBNull(25) ? null : (DateTime?)dr.GetDateTime(25),
                        LastSendDate = dr.IsDBNull(26) ? null : (DateTime?)dr.GetDateTime(26)
                    };
                }
                else
                {
                    // When no row has the given Id, the caller receives null, not an empty object.
                    return null;
                }
            }
        }
        /// <summary>
        /// 获取所有
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<Garlavik.Portal.Model.PrivateSearch> GetList(int userId)
        {
            // Returns every saved search of one user; an unknown userId yields an empty list, not
            // null.
            Database database = DatabaseFactory.CreateDatabase();
            // This SELECT orders its columns differently from Get and has no LastSendDate. So the
            // mapping below uses its own ordinals: UpdateDate is 21, BookEndDate is 22, SendCount
            // is 23, ValidTime is 24 and IsAlertToDate is 25. Copying the mapping from Get would
            // read the wrong columns.
            string strSql = "SELECT Id,UserId,SearchName,IssueTime,ExperienceYear,JobIndustry,JobLocation,JobTitle,"
                            + "CompanyName,MonthlyPay,Degree,CompanySize,"
                            + "JobType,CompanyType,WithoutTheWords,LeastOneWord,"
                            + "ExactPhrase,AllTheWords,JobSource,BookPeriod,IsBook,"
                            + "UpdateDate,BookEndDate,SendCount,ValidTime,IsAlertToDate FROM t_PrivateSearch WHERE UserId = @UserId";
            DbCommand dbCommand = database.GetSqlStringCommand(strSql);
            database.AddParameter(dbCommand, "@UserId", DbType.Int32, ParameterDirection.Input, "UserId", DataRowVersion.Current, userId);

            // The list is created before the query runs, so it is returned empty when the reader
            // yields no rows.
            List<Garlavik.Portal.Model.PrivateSearch> list = new List<Garlavik.Portal.Model.PrivateSearch>();
            using (IDataReader dr = database.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    // LastSendDate is not selected, so every object in this list keeps that
                    // property at its default. BookEndDate is the only column checked for DBNull.
                    list.Add(new Garlavik.Portal.Model.PrivateSearch()
                    {
                        Id = dr.GetInt32(0),
                        UserId = dr.GetInt32(1),
                        SearchName = dr.GetString(2),
                        IssueTime = dr.GetString(3),
                        ExperienceYear = dr.GetString(4),
                        JobIndustry = dr.GetString(5),
                        JobLocation = dr.GetString(6),
                        JobTitle = dr.GetString(7),
                        CompanyName = dr.GetString(8),
                        MonthlyPay = dr.GetString(9),
                        Degree = dr.GetString(10),
                        CompanySize = dr.GetString(11),
                        JobType = dr.GetString(12),
                        CompanyType = dr.GetString(13),
                        WithoutTheWords = dr.GetString(14),
                        LeastOneWord = dr.GetString(15),
                        ExactPhrase = dr.GetString(16),
                        AllTheWords = dr.GetString(17),
                        JobSource = dr.GetString(18),
                        BookPeriod = dr.GetInt32(19),
                        IsBook = dr.GetInt32(20),
                        UpdateDate = dr.GetDateTime(21),
                        BookEndDate = dr.IsDBNull(22) ? null : (DateTime?)dr.GetDateTime(22),
                        SendCount = dr.GetInt32(23),
                        ValidTime = dr.GetInt32(24),
                        IsAlterToDate = dr.GetInt32(25)
                    });
                }
                // The list is returned from inside the using block; the reader is disposed as
                // control leaves it.
                return list;
            }
        }
        /// <summary>
        /// 删除.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            // Deletes one saved search by its primary key, without checking UserId.
            Database database = DatabaseFactory.CreateDatabase();
            string strSql = "DELETE FROM t_PrivateSearch WHERE Id = @Id";
            DbCommand dbCommand = database.GetSqlStringCommand(strSql);
            // AddInParameter is the short form of the AddParameter calls used elsewhere and binds
            // the same kind of input parameter.
            database.AddInParameter(dbCommand, "@Id", DbType.Int32, id);
            int result = database.ExecuteNonQuery(dbCommand);

            // True only when exactly one row was removed; an Id that no longer exists gives 0 and
            // false.
            return result == 1 ? true : false;
        }

        /// <summary>
        /// Overwrites every editable column, including UpdateDate taken from the model. The row is
        /// matched by Id and UserId, and a missing or other-user row gives 0 rows and false.
        /// </summary>
        public bool Update(Garlavik.Portal.Model.PrivateSearch model)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Setting UserId=@UserId while also filtering on UserId = @UserId keeps the owner
            // unchanged. For example, model Id 7 with UserId 3 updates only the row whose Id is 7
            // and UserId is 3.
            string strSql = "UPDATE t_PrivateSearch SET UserId=@UserId,SearchName=@SearchName,IssueTime=@IssueTime,"
                           + "ExperienceYear=@ExperienceYear,JobIndustry=@JobIndustry,JobLocation=@JobLocation,"
                           + "JobTitle=@JobTitle,CompanyName=@CompanyName,"
                           + "MonthlyPay=@MonthlyPay,Degree=@Degree,CompanySize=@CompanySize,"
                           + "JobType=@JobType,CompanyType=@CompanyType,WithoutTheWords=@WithoutTheWords,"
                           + "LeastOneWord=@LeastOneWord,ExactPhrase=@ExactPhrase,AllTheWords=@AllTheWords,"
                           + "JobSource=@JobSource,UpdateDate=@UpdateDate,BookPeriod=@BookPeriod,"
                           + "SendCount=@SendCount,ValidTime=@ValidTime,IsBook=@IsBook,IsAlertToDate=@IsAlterToDate,BookEndDate=@BookEndDate,LastSendDate=@LastSendDate WHERE UserId = @UserId AND Id = @Id";
            DbCommand dbCommnad = database.GetSqlStringCommand(strSql);
            // Parameters are added by name, so their order here need not follow the order of
            // placeholders in the SQL.
            database.AddParameter(dbCommnad, "@Id", DbType.Int32, ParameterDirection.Input, "Id", DataRowVersion.Current, model.Id);
            database.AddParameter(dbCommnad, "@UserId", DbType.Int32, ParameterDirection.Input, "UserId", DataRowVersion.Current, model.UserId);
            database.AddParameter(dbCommnad, "@SearchName", DbType.String, ParameterDirection.Input, "SearchName", DataRowVersion.Current, model.SearchName);
            database.AddParameter(dbCommnad, "@IssueTime", DbType.String, ParameterDirection.Input, "IssueTime", DataRowVersion.Current, model.IssueTime);
            database.AddParameter(dbCommnad, "@ExperienceYear", DbType.String, ParameterDirection.Input, "ExperienceYear", DataRowVersion.Current, model.ExperienceYear);
            database.AddParameter(dbCommnad, "@JobIndustry", DbType.String, ParameterDirection.Input, "JobIndustry", DataRowVersion.Current, model.JobIndustry);
            database.AddParameter(dbCommnad, "@JobLocation", DbType.String, ParameterDirection.Input, "JobLocation", DataRowVersion.Current, model.JobLocation);
            database.AddParameter(dbCommnad, "@JobTitle", DbType.String, ParameterDirection.Input, "JobTitle", DataRowVersion.Current, model.JobTitle);
            database.AddParameter(dbCommnad, "@CompanyName", DbType.String, ParameterDirection.Input, "CompanyName", DataRowVersion.Current, model.CompanyName);
            database.AddParameter(dbCommnad, "@MonthlyPay", DbType.String, ParameterDirection.Input, "MonthlyPay", DataRowVersion.Current, model.MonthlyPay);
            database.AddParameter(dbCommnad, "@Degree", DbType.String, ParameterDirection.Input, "Degree", DataRowVersion.Current, model.Degree);
            database.AddParameter(dbCommnad, "@CompanySize", DbType.String, ParameterDirection.Input, "CompanySize", DataRowVersion.Current, model.CompanySize);
            database.AddParameter(dbCommnad, "@JobType", DbType.String, ParameterDirection.Input, "JobType", DataRowVersion.Current, model.JobType);
            database.AddParameter(dbCommnad, "@CompanyType", DbType.String, ParameterDirection.Input, "CompanyType", DataRowVersion.Current, model.CompanyType);
            database.AddParameter(dbCommnad, "@WithoutTheWords", DbType.String, ParameterDirection.Input, "WithoutTheWords", DataRowVersion.Current, model.WithoutTheWords);
            database.AddParameter(dbCommnad, "@LeastOneWord", DbType.String, ParameterDirection.Input, "LeastOneWord", DataRowVersion.Current, model.LeastOneWord);
            database.AddParameter(dbCommnad, "@ExactPhrase", DbType.String, ParameterDirection.Input, "ExactPhrase", DataRowVersion.Current, model.ExactPhrase);
            database.AddParameter(dbCommnad, "@AllTheWords", DbType.String, ParameterDirection.Input, "AllTheWords", DataRowVersion.Current, model.AllTheWords);
            database.AddParameter(dbCommnad, "@JobSource", DbType.String, ParameterDirection.Input, "JobSource", DataRowVersion.Current, model.JobSource);
            // UpdateDate is written only from the model, so the caller must set it before calling.
            database.AddParameter(dbCommnad, "@UpdateDate", DbType.DateTime, ParameterDirection.Input, "UpdateDate", DataRowVersion.Current, model.UpdateDate);
            database.AddParameter(dbCommnad, "@BookPeriod", DbType.Int32, ParameterDirection.Input, "BookPeriod", DataRowVersion.Current, model.BookPeriod);
            database.AddParameter(dbCommnad, "@SendCount", DbType.Int32, ParameterDirection.Input, "SendCount", DataRowVersion.Current, model.SendCount);
            database.AddParameter(dbCommnad, "@ValidTime", DbType.Int32, ParameterDirection.Input, "ValidTime", DataRowVersion.Current, model.ValidTime);
            database.AddParameter(dbCommnad, "@IsBook", DbType.Int32, ParameterDirection.Input, "IsBook", DataRowVersion.Current, model.IsBook);
            // Again the parameter keeps the @IsAlterToDate spelling to match the placeholder,
            // while the column is IsAlertToDate.
            database.AddParameter(dbCommnad, "@IsAlterToDate", DbType.Int32, ParameterDirection.Input, "IsAlertToDate", DataRowVersion.Current, model.IsAlterToDate);
            database.AddParameter(dbCommnad, "@BookEndDate", DbType.DateTime, ParameterDirection.Input, "BookEndDate", DataRowVersion.Current, model.BookEndDate);
            database.AddParameter(dbCommnad, "@LastSendDate", DbType.DateTime, ParameterDirection.Input, "LastSendDate", DataRowVersion.Current, model.LastSendDate);
            int result = database.ExecuteNonQuery(dbCommnad);

            // Exactly one matched row counts as success.
            return result == 1 ? true : false;
        }

        /// <summary>
        /// Changes only the booking and sending fields: BookPeriod, IsBook, ValidTime, SendCount,
        /// IsAlertToDate, BookEndDate and LastSendDate. Search criteria and UpdateDate are left as
        /// they are. The model must carry the row's Id and its owner's UserId.
        /// </summary>
        public bool UpdateBook(Garlavik.Portal.Model.PrivateSearch model)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // The WHERE clause limits the change to the owner's row, as Update does.
            string strSql = "UPDATE t_PrivateSearch SET "
                          + "BookPeriod=@BookPeriod,"
                          + "IsBook=@IsBook,ValidTime=@ValidTime,SendCount=@SendCount,"
                          + "IsAlertToDate=@IsAlterToDate,BookEndDate=@BookEndDate,LastSendDate=@LastSendDate WHERE UserId = @UserId AND Id = @Id";
            DbCommand dbCommnad = database.GetSqlStringCommand(strSql);
            database.AddParameter(dbCommnad, "@BookPeriod", DbType.Int32, ParameterDirection.Input, "BookPeriod", DataRowVersion.Current, model.BookPeriod);
            database.AddParameter(dbCommnad, "@IsBook", DbType.Int32, ParameterDirection.Input, "IsBook", DataRowVersion.Current, model.IsBook);
            database.AddParameter(dbCommnad, "@ValidTime", DbType.Int32, ParameterDirection.Input, "ValidTime", DataRowVersion.Current, model.ValidTime);
            database.AddParameter(dbCommnad, "@SendCount", DbType.Int32, ParameterDirection.Input, "SendCount", DataRowVersion.Current, model.SendCount);
            database.AddParameter(dbCommnad, "@IsAlterToDate", DbType.Int32, ParameterDirection.Input, "IsAlertToDate", DataRowVersion.Current, model.IsAlterToDate);
            // UserId and Id are needed only by the WHERE clause; they are not among the columns
            // this statement sets.
            database.AddParameter(dbCommnad, "@UserId", DbType.Int32, ParameterDirection.Input, "UserId", DataRowVersion.Current, model.UserId);
            database.AddParameter(dbCommnad, "@Id", DbType.Int32, ParameterDirection.Input, "Id", DataRowVersion.Current, model.Id);
            database.AddParameter(dbCommnad, "@BookEndDate", DbType.DateTime, ParameterDirection.Input, "BookEndDate", DataRowVersion.Current, model.BookEndDate);
            database.AddParameter(dbCommnad, "@LastSendDate", DbType.DateTime, ParameterDirection.Input, "LastSendDate", DataRowVersion.Current, model.LastSendDate);
            int result = database.ExecuteNonQuery(dbCommnad);

            // Returns false when no row matched the Id and UserId pair.
            return result == 1 ? true : false;
        }


        /// <summary>
        /// 获取记录数.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int GetCount(int userId)
        {
            // Counts all saved searches of a user, booked or not.
            Database database = DatabaseFactory.CreateDatabase();
            // COUNT always yields a single row with a number, 0 for a user with no searches, so
            // the scalar below is never empty.
            string strSql = "SELECT COUNT(Id) FROM t_PrivateSearch WHERE UserId = @UserId";
            DbCommand dbCommand = database.GetSqlStringCommand(strSql);
            database.AddParameter(dbCommand, "@UserId", DbType.Int32, ParameterDirection.Input, "UserId", DataRowVersion.Current, userId);

            // ExecuteScalar returns object, and the cast unboxes it as Int32, the type COUNT
            // produces.
            return (int)database.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// 获取记录数(已预订)
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int GetBookCount(int userId)
        {
            // Like GetCount, but only rows whose IsBook is 1 are counted.
            Database database = DatabaseFactory.CreateDatabase();
            // Only the value 1 passes this filter; any other IsBook value is left out of the
            // count.
            string strSql = "SELECT COUNT(Id) FROM t_PrivateSearch WHERE UserId = @UserId "
                            + "AND IsBook = 1";

            DbCommand dbCommand = database.GetSqlStringCommand(strSql);
            database.AddInParameter(dbCommand, "@UserId", DbType.Int32, userId);

            // The unboxing cast relies on COUNT producing an Int32, the same as in GetCount.
            return (int)database.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// 查看当前用户的搜索名称是否已存在
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="searchName"></param>
        /// <returns></returns>
        public bool isExistName(int userId, string searchName)
        {
            // Counts rows of this user that have exactly this SearchName.
            Database database = DatabaseFactory.CreateDatabase();
            // The name is compared with SQL equality, so the database collation decides whether
            // case and trailing spaces matter.
            string strSql = "SELECT COUNT(*) FROM t_PrivateSearch WHERE UserId = @UserId AND SearchName = @SearchName";
            DbCommand dbCommand = database.GetSqlStringCommand(strSql);
            database.AddInParameter(dbCommand, "@UserId", DbType.Int32, userId);
            database.AddInParameter(dbCommand, "@SearchName", DbType.String, searchName);
            int result = (int)database.ExecuteScalar(dbCommand);
            // True only when the count is exactly 1. A count of 0 gives false, and so does any
            // count above 1.
            return result == 1 ? true : false;
        }

    }
}

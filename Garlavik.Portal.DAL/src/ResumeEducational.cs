/*
 * Reads and writes the education entries of a résumé in the t_resume_education table, with each
 * method building one parameterized SQL command against the default database that DatabaseFactory
 * creates from configuration. The write methods bind model fields as typed input parameters, turn
 * null name strings into empty strings, and report success by comparing the affected-row count
 * with the count they expect. The read methods map each row to a Model.ResumeEducational by column
 * position, so the SELECT lists fix the ordinals the mapping uses. Deletes, updates and the
 * model-based existence check match a row by id together with resume_id, while Get looks it up by
 * id alone.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;


namespace Garlavik.Portal.DAL
{
    public class ResumeEducational
    {
        /// <summary>
        /// 新增一条数据
        /// </summary>
        public bool Create(Garlavik.Portal.Model.ResumeEducational model)
        {
            // Each call gets its own Database object, and the class holds no fields, so no
            // connection or command is shared between methods or calls.
            var db = DatabaseFactory.CreateDatabase();

            // The column list and the VALUES list must stay in the same order because SQL pairs
            // them by position. id is not inserted, so its value comes from the table and Get
            // reads it back.
            string Sql = "INSERT INTO t_resume_education (resume_id,start_date,end_date,school_id,school_name,school_name_en,major_id,major_name,major_name_en,degree_id)"
            + "VALUES " 
            +"(@resume_id,@start_date,@end_date,@school_id,@school_name,@school_name_en,@major_id,@major_name,@major_name_en,@degree_id)";
            DbCommand dc = db.GetSqlStringCommand(Sql);

            db.AddParameter(dc, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, model.ResumeId);
            db.AddParameter(dc, "@degree_id", DbType.Int32, ParameterDirection.Input, "degree_id", DataRowVersion.Current, model.DegreeId);
            db.AddParameter(dc, "@major_id", DbType.Int32, ParameterDirection.Input, "major_id", DataRowVersion.Current, model.MajorId);
            // Only the four name strings fall back to an empty string when the model leaves them
            // null; ids and dates are passed as they are.
            db.AddParameter(dc, "@major_name", DbType.String, ParameterDirection.Input, "major_name", DataRowVersion.Current, model.Major ?? "");
            db.AddParameter(dc, "@major_name_en", DbType.String, ParameterDirection.Input, "major_name_en", DataRowVersion.Current, model.MajorEn ?? "");
            db.AddParameter(dc, "@school_id", DbType.Int32, ParameterDirection.Input, "school_id", DataRowVersion.Current, model.SchoolId);
            db.AddParameter(dc, "@school_name", DbType.String, ParameterDirection.Input, "school_name", DataRowVersion.Current, model.School ?? "");
            db.AddParameter(dc, "@school_name_en", DbType.String, ParameterDirection.Input, "school_name_en", DataRowVersion.Current, model.SchoolEn ?? "");
            db.AddParameter(dc, "@start_date", DbType.DateTime, ParameterDirection.Input, "start_date", DataRowVersion.Current, model.StartDate);
            db.AddParameter(dc, "@end_date", DbType.DateTime, ParameterDirection.Input, "end_date", DataRowVersion.Current, model.EndDate);

            int ExecCount = db.ExecuteNonQuery(dc);


            // Returns true only when exactly one row was affected, so success depends on the
            // single inserted row being counted.
            return ExecCount == 1;
        }

        /// <summary>
        /// 删除简历所有个人经历信息
        /// </summary>
        public bool Delete(int resumeId)
        {
            var db = DatabaseFactory.CreateDatabase();
            string Sql = "DELETE FROM t_resume_education WHERE resume_id = @resume_id";
            DbCommand dc = db.GetSqlStringCommand(Sql);

            db.AddParameter(dc, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, resumeId);

            int ExecCount = db.ExecuteNonQuery(dc);

            // Returns true when at least one row was removed. A résumé with three entries gives a
            // count of 3 and true, and a résumé with none gives 0 and false, so false does not by
            // itself mean the statement failed.
            return ExecCount >= 1;
        }

        /// <summary>
        ///根据自增ID 和简历ID删除一条数据
        /// </summary>
        public bool Delete(int id,int resumeId)
        {

            var db = DatabaseFactory.CreateDatabase();
            // The row must match both keys. An id owned by résumé 7 passed with resumeId 8 matches
            // nothing, so nothing is deleted and the method returns false.
            string sql = "DELETE FROM t_resume_education WHERE id=@id AND resume_id=@resume_id";
            System.Data.Common.DbCommand dc = db.GetSqlStringCommand(sql);
          
            db.AddInParameter(dc, "@id", DbType.Int32,id);
            db.AddInParameter(dc, "@resume_id", DbType.Int32,resumeId);
            int execCount = db.ExecuteNonQuery(dc);
            return execCount == 1;
        }

        /// <summary>
        /// 更新简历个人教育经历信息
        /// </summary>
        public bool Update(Garlavik.Portal.Model.ResumeEducational model)
        {
            var db = DatabaseFactory.CreateDatabase();

            // resume_id appears only in the WHERE clause, so this can change every field except
            // the owner and the id. The row must already belong to model.ResumeId, or no row is
            // updated.
            string Sql = "UPDATE t_resume_education SET start_date=@start_date,end_date=@end_date,school_id=@school_id,school_name=@school_name,school_name_en=@school_name_en,major_id=@major_id,major_name=@major_name,major_name_en=@major_name_en,degree_id=@degree_id WHERE id=@id AND resume_id=@resume_id";
            DbCommand dc = db.GetSqlStringCommand(Sql);

            db.AddParameter(dc, "@id", DbType.Int32, ParameterDirection.Input, "id", DataRowVersion.Current, model.Id);
            db.AddParameter(dc, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, model.ResumeId);
            db.AddParameter(dc, "@degree_id", DbType.Int32, ParameterDirection.Input, "degree_id", DataRowVersion.Current, model.DegreeId);
            db.AddParameter(dc, "@major_id", DbType.Int32, ParameterDirection.Input, "major_id", DataRowVersion.Current, model.MajorId);
            db.AddParameter(dc, "@major_name", DbType.String, ParameterDirection.Input, "major_name", DataRowVersion.Current, model.Major ?? "");
            db.AddParameter(dc, "@major_name_en", DbType.String, ParameterDirection.Input, "major_name_en", DataRowVersion.Current, model.MajorEn ?? "");
            db.AddParameter(dc, "@school_id", DbType.Int32, ParameterDirection.Input, "school_id", DataRowVersion.Current, model.SchoolId);
            db.AddParameter(dc, "@school_name", DbType.String, ParameterDirection.Input, "school_name", DataRowVersion.Current, model.School ?? "");
            db.AddParameter(dc, "@school_name_en", DbType.String, ParameterDirection.Input, "school_name_en", DataRowVersion.Current, model.SchoolEn ?? "");
            db.AddParameter(dc, "@start_date", DbType.DateTime, ParameterDirection.Input, "start_date", DataRowVersion.Current, model.StartDate);
            db.AddParameter(dc, "@end_date", DbType.DateTime, ParameterDirection.Input, "end_date", DataRowVersion.Current, model.EndDate);

            int ExecCount = db.ExecuteNonQuery(dc);


            // A false result means the id and resume_id pair matched no row.
            return ExecCount == 1;
        }

        /// <summary>
        /// 根据自增ID获取实体
        /// </summary>
        /// <returns>个人教育经历实体</returns>
        public Garlavik.Portal.Model.ResumeEducational Get(int id)
        {
            var db = DatabaseFactory.CreateDatabase();
            // The lookup uses id alone and does not check which résumé owns the row.
            string Sql = "SELECT id,resume_id,start_date,end_date,school_id,school_name,school_name_en,major_id,major_name,major_name_en,degree_id FROM t_resume_education WHERE id = @id";

            DbCommand dc = db.GetSqlStringCommand(Sql);
            db.AddParameter(dc, "@id", DbType.Int32, ParameterDirection.Input, "id", DataRowVersion.Current, id);

            // The using block disposes the reader even when the method returns from inside it.
            using (IDataReader dr = db.ExecuteReader(dc))
            {
                if (dr.Read())
                {
                    // The ordinals follow the SELECT list; for example, 5 is school_name and 10 is
                    // degree_id. Reordering the query's columns requires renumbering every GetXxx
                    // call here and in GetList.
                    return new Garlavik.Portal.Model.ResumeEducational
                    {
                        Id = dr.GetInt32(0),
                        ResumeId = dr.GetInt32(1),
                        StartDate = dr.GetDateTime(2),
                        EndDate = dr.GetDateTime(3),
                        SchoolId = dr.GetInt32(4),
                        School = dr.GetString(5),
                        SchoolEn = dr.GetString(6),
                        MajorId = dr.GetInt32(7),
                        Major = dr.GetString(8),
                        MajorEn = dr.GetString(9),
                        DegreeId = dr.GetInt32(10)
                    };
                }
                // An id with no row yields null, so callers must check the result before using it.
                return null;
            }
        }

        /// <summary>
        /// 根据简历ID获取列表
        /// </summary>
        /// <returns>个人教育经历实体列表</returns>
        public List<Garlavik.Portal.Model.ResumeEducational> GetList(int resumeId)
        {
            // The list is created before the query runs, so a résumé with no entries gives an
            // empty list rather than null.
            List<Garlavik.Portal.Model.ResumeEducational> list = new List<Portal.Model.ResumeEducational>();

            var db = DatabaseFactory.CreateDatabase();
            string Sql = "SELECT id,resume_id,start_date,end_date,school_id,school_name,school_name_en,major_id,major_name,major_name_en,degree_id FROM t_resume_education WHERE resume_id = @resume_id";

            DbCommand dc = db.GetSqlStringCommand(Sql);
            db.AddParameter(dc, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, resumeId);

            using (IDataReader dr = db.ExecuteReader(dc))
            {
                // Rows are appended in the order the reader returns them. The query has no ORDER
                // BY, so that order is left to the database.
                while (dr.Read())
                {
                    list.Add(new Portal.Model.ResumeEducational
                    {
                        Id = dr.GetInt32(0),
                        ResumeId = dr.GetInt32(1),
                        StartDate = dr.GetDateTime(2),
                        EndDate = dr.GetDateTime(3),
                        SchoolId = dr.GetInt32(4),
                        School = dr.GetString(5),
                        SchoolEn = dr.GetString(6),
                        MajorId = dr.GetInt32(7),
                        Major = dr.GetString(8),
                        MajorEn = dr.GetString(9),
                        DegreeId = dr.GetInt32(10)
                    });
                }
            }
            return list;

        }

        /// <summary>
        /// 判断是否存在简历
        /// </summary>
        public bool IsExist(int resumeId)
        {
            var db = DatabaseFactory.CreateDatabase();
            string Sql = "SELECT COUNT(*) FROM t_resume_education WHERE resume_id = @resume_id";

            DbCommand dc = db.GetSqlStringCommand(Sql);
            db.AddParameter(dc, "@resume_id", DbType.Int32, ParameterDirection.Input, "resume_id", DataRowVersion.Current, resumeId);

            // ExecuteScalar returns the count boxed as object. The cast unboxes it, which works
            // only if the provider returns COUNT(*) as a 32-bit integer; any other type throws
            // InvalidCastException.
            int count = (int)db.ExecuteScalar(dc);

            return count > 0;
        }

        /// <summary>
        /// 根据简历ID和自增ID判断是否存在数据
        /// </summary>
        public bool IsExist(Garlavik.Portal.Model.ResumeEducational model)
        {
            var db = DatabaseFactory.CreateDatabase();

            string Sql = "SELECT COUNT(*) FROM t_resume_education WHERE resume_id = @resume_id AND id = @id";
            DbCommand dc = db.GetSqlStringCommand(Sql);
            db.AddInParameter(dc, "@resume_id", DbType.Int32, model.ResumeId);
            db.AddInParameter(dc, "@id", DbType.Int32, model.Id);
            int count = (int)db.ExecuteScalar(dc);
            // Any positive count returns true here, whereas the experience class's model-based
            // check requires exactly one.
            return count > 0;
        }
    }
}

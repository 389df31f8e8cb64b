/*
 * Stores and reads certificate rows in t_resume_certification. Each row is tied to a resume by
 * resume_id and holds obtained_date, a mark and two certificate texts, certification and
 * certification_en. Every method creates the default database, runs one parameterised statement
 * and keeps no state. Create and Update count as successful only when exactly one row is affected.
 * The deletes and IsExist accept any positive count. Update writes only the text column chosen by
 * its language argument.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

/**
 * 简历证书
 * */
namespace Garlavik.Portal.DAL
{

    /// <summary>
    /// Stateless data-access class; each method opens its own command from the configured default
    /// database.
    /// </summary>
    public class ResumeCertification
    {
        /// <summary>
        /// 新建.
        /// </summary>
        /// <returns></returns>
        public bool Create(Garlavik.Portal.Model.ResumeCertification model)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string strSql = "INSERT INTO t_resume_certification (resume_id,obtained_date,certification,certification_en,mark) VALUES (@resume_id,@obtained_date,@certification,@certification_en,@mark)";
            DbCommand dbCommand = database.GetSqlStringCommand(strSql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, model.ResumeId);
            database.AddInParameter(dbCommand, "@obtained_date", DbType.DateTime, model.ObtainedDate);
            // A null text is stored as an empty string, so GetList can later read both text
            // columns with GetString.
            database.AddInParameter(dbCommand, "@certification", DbType.String, model.Certification ?? "");
            database.AddInParameter(dbCommand, "@certification_en", DbType.String, model.CertificationEn ?? "");
            database.AddInParameter(dbCommand, "@mark", DbType.Int32, model.Mark);
            int result = database.ExecuteNonQuery(dbCommand);
            // True only when the INSERT reports exactly one affected row.
            return result == 1 ? true : false;
        }

        /// <summary>
        /// 获取简历所有证书.
        /// </summary>
        /// <param name="resumeId">简历ID.</param>
        /// <returns></returns>
        public List<Garlavik.Portal.Model.ResumeCertification> GetList(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Column order fixes the ordinals below: id is 0 and mark is 5.
            string strSql = "SELECT id,resume_id,obtained_date,certification,certification_en,mark FROM t_resume_certification WHERE resume_id=@resume_id";
            DbCommand dbCommand = database.GetSqlStringCommand(strSql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);

            List<Garlavik.Portal.Model.ResumeCertification> list = new List<Garlavik.Portal.Model.ResumeCertification>();
            using (IDataReader dr = database.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    list.Add(new Garlavik.Portal.Model.ResumeCertification()
                    {
                        Id = dr.GetInt32(0),
                        ResumeId = dr.GetInt32(1),
                        ObtainedDate = dr.GetDateTime(2),
                        Certification = dr.GetString(3),
                        CertificationEn = dr.GetString(4),
                        Mark = dr.IsDBNull(5) ? null : (int?)dr.GetInt32(5)
                    });
                }
            }
            // Returns an empty list when the resume has no certificates.
            return list;
        }

        /// <summary>
        /// 删除简历所有证书.
        /// </summary>
        /// <param name="resumeId">简历ID.</param>
        /// <returns></returns>
        public bool Delete(int resumeId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Removes every certificate of the resume at once, which may be several rows.
            string strSql = "DELETE FROM t_resume_certification WHERE resume_id=@resume_id";
            DbCommand dbCommand = database.GetSqlStringCommand(strSql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);
            int result = database.ExecuteNonQuery(dbCommand);

            // Any positive count is success, for example 3 rows deleted gives true; a resume
            // without certificates gives 0 and false.
            return result > 0;
        }

        /// <summary>
        /// 删除简历某个证书.
        /// </summary>
        /// <param name="resumeId">简历ID.</param>
        /// <param name="id">简历证书ID.</param>
        /// <returns></returns>
        public bool Delete(int resumeId, int id)
        {

            Database database = DatabaseFactory.CreateDatabase();
            // Matching on both resume_id and id deletes a certificate only when it belongs to the
            // given resume.
            string strSql = "DELETE FROM t_resume_certification WHERE resume_id=@resume_id AND id=@id";
            DbCommand dbCommand = database.GetSqlStringCommand(strSql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, resumeId);
            database.AddInParameter(dbCommand, "@id", DbType.Int32, id);
            int result = database.ExecuteNonQuery(dbCommand);

            return result > 0;
        }

        /// <summary>
        /// 更新数据.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="language">0:中文 1:英文</param>
        /// <returns></returns>
        public bool Update(Garlavik.Portal.Model.ResumeCertification model, int language)
        {
            // Both SQL texts set obtained_date and mark; they differ only in which certificate
            // text they write.
            Database database = DatabaseFactory.CreateDatabase();
            string strSql = "";
            // Language 0 writes certification. Any other value, such as 1, writes certification_en
            // and leaves certification unchanged.
            if (language == 0)
            {
                strSql = "Update t_resume_certification SET obtained_date=@obtained_date,certification=@certification,mark=@mark WHERE resume_id=@resume_id AND id=@id";
            }
            else
            {
                strSql = "Update t_resume_certification SET obtained_date=@obtained_date,certification_en=@certification_en,mark=@mark WHERE resume_id=@resume_id AND id=@id";
            }

            DbCommand dbCommnad = database.GetSqlStringCommand(strSql);
            database.AddInParameter(dbCommnad, "@resume_id", DbType.Int32, model.ResumeId);
            database.AddInParameter(dbCommnad, "@obtained_date", DbType.DateTime, model.ObtainedDate);
            // Both text parameters are bound in either branch; the chosen statement references
            // only one of them.
            database.AddInParameter(dbCommnad, "@certification", DbType.String, model.Certification ?? "");
            database.AddInParameter(dbCommnad, "@certification_en", DbType.String, model.CertificationEn ?? "");
            database.AddInParameter(dbCommnad, "@mark", DbType.Int32, model.Mark);
            database.AddInParameter(dbCommnad, "@id", DbType.Int32, model.Id);
            int result = database.ExecuteNonQuery(dbCommnad);
            // True only when exactly one row matching resume_id and id was updated.
            return result == 1 ? true : false;
        }

        /// <summary>
        /// 是否存在.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool IsExist(Garlavik.Portal.Model.ResumeCertification model)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Checks by resume_id and id together, so an id that belongs to another resume counts
            // as absent.
            string strSql = "SELECT COUNT(id) FROM t_resume_certification WHERE resume_id=@resume_id AND id=@id";
            DbCommand dbCommand = database.GetSqlStringCommand(strSql);
            database.AddInParameter(dbCommand, "@resume_id", DbType.Int32, model.ResumeId);
            database.AddInParameter(dbCommand, "@id", DbType.Int32, model.Id);

            int result = (int)database.ExecuteScalar(dbCommand);
            // Any count above 0 means the certificate exists.
            return result > 0;
        }
    }
}

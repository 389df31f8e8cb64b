/*
 * Reports whether a resume already has data of a given kind by running one stored procedure per
 * section and treating any non-null scalar result as "present". Each public method resolves a
 * Database from the shared connection string name, builds the command for its own procedure, and
 * passes both to a private helper. CheckBase sends only resume_id. CheckMulBase also sends
 * info_id. No state is kept between calls apart from the static connection string name.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Daldezo.ResumeParse.Common;
using System.Data.Common;

namespace Daldezo.ResumeParse.RawResumeData.Dal
{
    public class RawCheckHelperDal
    {
        /// <summary>
        /// Every single-id check follows this same pattern and differs only in the procedure name.
        /// </summary>
        public static bool HasInserPersonal(int resume_id)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            DbCommand dbCommand = database.GetStoredProcCommand("up_t_resume_personal_check");

            return CheckBase(resume_id, dbCommand, database);

        }

        public static bool HasAddInfo(int resume_id)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            DbCommand dbCommand = database.GetStoredProcCommand("up_t_resume_AddInfo_check");

            return CheckBase(resume_id, dbCommand, database);
        }

        public static bool HasCareerIntension(int resume_id)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            DbCommand dbCommand = database.GetStoredProcCommand("up_t_resume_CareerIntension_check");

            return CheckBase(resume_id, dbCommand, database);
        }

        public static bool HasLanguageSkill(int resume_id)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            DbCommand dbCommand = database.GetStoredProcCommand("up_t_resume_language_check");

            return CheckBase(resume_id, dbCommand, database);
        }

        public static bool HasITSkill(int resume_id)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            DbCommand dbCommand = database.GetStoredProcCommand("up_t_resume_IT_check");

            return CheckBase(resume_id, dbCommand, database);
        }

        public static bool HasOtherInfo(int resume_id)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            DbCommand dbCommand = database.GetStoredProcCommand("up_t_resume_otherinfo_check");

            return CheckBase(resume_id, dbCommand, database);
        }

        public static bool HasKeys(int resume_id)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            DbCommand dbCommand = database.GetStoredProcCommand("up_t_resume_key_check");

            return CheckBase(resume_id, dbCommand, database);
        }

        /// <summary>
        /// This is the only check that sends a second value, info_id, to its procedure; it goes
        /// through CheckMulBase instead of CheckBase.
        /// </summary>
        public static bool HasWorks(int resume_id,int info_id) {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            DbCommand dbCommand = database.GetStoredProcCommand("up_t_resume_works_check");

            return CheckMulBase(resume_id, info_id, dbCommand, database);
        }
        /// <summary>
        /// Adds resume_id to the supplied command and runs it. ExecuteScalar returns null when the
        /// procedure yields no rows, which is the only case that gives false. A first cell holding
        /// DBNull is not null, so it reads as true.
        /// </summary>
        private static bool CheckBase(int resume_id, DbCommand cmd, Database db)
        {
            DbCommand dbCommand = cmd;

            db.AddInParameter(dbCommand, "resume_id", DbType.Int32, resume_id);

            if (db.ExecuteScalar(dbCommand) == null)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Works like CheckBase, but binds both resume_id and info_id before running; a null scalar
        /// again means absent.
        /// </summary>
        private static bool CheckMulBase(int resume_id,int info_id, DbCommand cmd, Database db) {
            DbCommand dbCommand = cmd;

            db.AddInParameter(dbCommand, "resume_id", DbType.Int32, resume_id);
            db.AddInParameter(dbCommand, "info_id", DbType.Int32, info_id);
            if (db.ExecuteScalar(dbCommand) == null)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// This is the configuration entry that DatabaseFactory resolves on every call, so all
        /// checks use the same database.
        /// </summary>
        private static string connectionStringName = "ResumeAnalyseResearch";
    }
}

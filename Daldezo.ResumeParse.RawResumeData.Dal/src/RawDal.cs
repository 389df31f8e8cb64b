/*
 * Writes and reads parsed resume data through stored procedures, pairing each raw record table
 * with a matching key table. Each Add/Update method opens a TransactionScope, gets a new
 * stored-procedure command, has RawResumeDal fill and run the raw-record procedure, copies the
 * resume id (and, for list sections, the new raw row id) into the key model, then has KeyResumeDal
 * run the key procedure before completing the scope. SaveAnalyseResume does the same for a whole
 * resume in one transaction after creating the resume row. GetAnalyseResume rebuilds that
 * structure by reading each section separately. Every method builds its own Database object from
 * the shared connection string name, and the class keeps no data between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ViewModel;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Transactions;

namespace Daldezo.ResumeParse.RawResumeData.Dal
{
    /// <summary>
    /// 原始信息dal
    /// </summary>
    public class RawDal
    {
        /// <summary>
        /// Connection entry name passed to DatabaseFactory.CreateDatabase at the start of every
        /// method in this class, so changing it redirects all reads and writes here at once. Being
        /// static and not readonly, it is one value shared by every caller.
        /// </summary>
        static string connectionStringName = "ResumeAnalyseResearch";

        #region 关键信息
        /// <summary>
        /// 新增关键信息
        /// </summary>
        /// <returns></returns>
        public static bool AddKeyInfo(KeyResume model, int resume_id)
        {
            // Only the resume-level key row is written here, so there is no raw-record step. The
            // TransactionScope still wraps the single call: if it throws, Complete is skipped and
            // disposing the scope aborts the transaction.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                // A new command is fetched for each procedure, so no parameters from an earlier
                // command carry into SaveResumeKey.
                cmd = database.GetStoredProcCommand("up_t_resume_key_Insert");
                // SaveResumeKey takes no resume id argument, so the id is placed on the model
                // before the call. The caller's model object is changed as a side effect and keeps
                // this id afterwards.
                model.Resume_Id = resume_id;
                KeyResumeDal.SaveResumeKey(model, database, cmd);
                transaction.Complete();
            }
            // True is the only value this method returns. A failing procedure call surfaces as an
            // exception from inside the scope, so callers cannot receive false here.
            return true;
        }

        /// <summary>
        /// 更新关键信息
        /// </summary>
        /// <returns></returns>
        public static bool UpdateKeyInfo(KeyResume model, int resume_id)
        {
            // Same shape as AddKeyInfo. The only difference is that SaveResumeKey receives the
            // command for the update procedure instead of the insert one.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_key_Update");
                model.Resume_Id = resume_id;
                KeyResumeDal.SaveResumeKey(model, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region 基本信息

        /// <summary>
        /// 增加个人信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool AddPersonalInfo(BaseInfoViewModel model, int resume_id)
        {
            // Two writes share one scope: the raw personal-information row, then its key row. If
            // the key write throws, Complete is never reached and the scope aborts on dispose, so
            // the raw row written just before is rolled back with it.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_personal_informationInsert");
                // The raw helper's return value is not kept. The personal-information key row is
                // tied to the resume only through Resume_Id, with no Info_Id, because the section
                // holds one record per resume.
                RawResumeDal.AddRawResumePersonalInfomation(model.BaseInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_personal_information_key_Insert");
                // SavePersonalInformationKey reads the resume id from the model rather than from a
                // parameter, so it must be copied onto KeyBase first.
                model.KeyBase.Resume_Id = resume_id;
                KeyResumeDal.SavePersonalInformationKey(model.KeyBase, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        /// <summary>
        /// 修改个人信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdatePersonalInfo(BaseInfoViewModel model, int resume_id)
        {
            // The insert helper AddRawResumePersonalInfomation is reused here with the update
            // procedure's command, so which procedure runs is decided only by the command name
            // chosen in this method.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_personal_informationUpdate");
                RawResumeDal.AddRawResumePersonalInfomation(model.BaseInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_personal_information_key_Update");
                model.KeyBase.Resume_Id = resume_id;
                KeyResumeDal.SavePersonalInformationKey(model.KeyBase, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region 教育背景

        /// <summary>
        /// 增加一条教育背景
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool AddEduInfo(EduInfoViewModel model, int resume_id)
        {
            // Education is a list section: each call inserts one entry, and its key row has to
            // point at the raw row just created.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_educationInsert");
                // The raw helper's return value becomes EduInfo.Id and is then copied to
                // KeyEduInfo.Info_Id, so the raw insert must run before the key insert. For
                // example, if the insert returns 57, the key row is saved with Resume_Id =
                // resume_id and Info_Id = 57.
                model.EduInfo.Id = RawResumeDal.AddRawEducation(model.EduInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_education_key_Insert");
                model.KeyEduInfo.Resume_Id = resume_id;
                model.KeyEduInfo.Info_Id = model.EduInfo.Id;
                KeyResumeDal.SaveEducationKey(model.KeyEduInfo, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        /// <summary>
        /// 更新教育背景
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdateEduInfo(EduInfoViewModel model, int resume_id)
        {
            // Here the helper's return value is discarded and KeyEduInfo.Info_Id is not set. The
            // key update therefore relies on EduInfo.Id and Info_Id already being on the caller's
            // model, for example as filled by GetAnalyseResume.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_educationUpdate");
                RawResumeDal.AddRawEducation(model.EduInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_education_key_Update");
                model.KeyEduInfo.Resume_Id = resume_id;
                KeyResumeDal.SaveEducationKey(model.KeyEduInfo, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region 工作经验

        /// <summary>
        /// 新增一条工作经验
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool AddWorkInfo(WorkExperienceViewModel model, int resume_id)
        {
            // Same two-step pattern as AddEduInfo: the raw work row first, then a key row that
            // points at it.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_work_experienceInsert");
                // The returned value becomes workExpInfo.Id and is then copied into
                // workExpKey.Info_Id, which links the key row to this work entry. Swapping the two
                // steps would save the key with an unset Info_Id.
                model.workExpInfo.Id = RawResumeDal.AddRawWorkExperience(model.workExpInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_work_experience_key_Insert");
                model.workExpKey.Resume_Id = resume_id;
                model.workExpKey.Info_Id = model.workExpInfo.Id;
                KeyResumeDal.SaveWorkExperienceKey(model.workExpKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        /// <summary>
        /// 更新工作经验
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdateWorkInfo(WorkExperienceViewModel model, int resume_id)
        {
            // Only Resume_Id is refreshed on the key model. workExpInfo.Id and workExpKey.Info_Id
            // must already identify the existing entry when the caller passes the model in.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_work_experienceUpdate");
                RawResumeDal.AddRawWorkExperience(model.workExpInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_work_experience_key_Update");
                model.workExpKey.Resume_Id = resume_id;
                KeyResumeDal.SaveWorkExperienceKey(model.workExpKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #region 实习经历

        /// <summary>
        /// 新增一条实习经验
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool AddInternShipInfo(InternShipExperienceViewModel model, int resume_id)
        {
            // Internship entries use the work-experience view-model fields and the same
            // RawResumeDal and KeyResumeDal helpers as AddWorkInfo. Only the internship procedure
            // names differ, so those procedures decide where the rows are stored.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_internship_experienceInsert");
                model.workExpInfo.Id = RawResumeDal.AddRawWorkExperience(model.workExpInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_internship_experience_key_Insert");
                model.workExpKey.Resume_Id = resume_id;
                model.workExpKey.Info_Id = model.workExpInfo.Id;
                KeyResumeDal.SaveWorkExperienceKey(model.workExpKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        /// <summary>
        /// 更新实习经验
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdateInternShipInfo(InternShipExperienceViewModel model, int resume_id)
        {
            // Mirrors UpdateWorkInfo with the internship procedures. The existing Id and Info_Id
            // must come from the caller's model.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_internship_experienceUpdate");
                RawResumeDal.AddRawWorkExperience(model.workExpInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_internship_experience_key_Update");
                model.workExpKey.Resume_Id = resume_id;
                KeyResumeDal.SaveWorkExperienceKey(model.workExpKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #endregion

        #region 项目经验

        /// <summary>
        /// 新增一条项目经验
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int AddProInfo(ProjectExperienceViewModel model, int resume_id)
        {
            // rurutn starts at 0 and is set only after both procedures have run, so the value
            // returned is the new project's Id. On failure an exception leaves the method and
            // nothing is returned.
            int rurutn = 0;
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_project_experienceInsert");
                // This method does not set proExpInfo.WorkExperienceId. Whatever value the caller
                // placed there is left as it is when the raw helper runs.
                model.proExpInfo.Id = RawResumeDal.AddRawProjectExperience(model.proExpInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_project_experience_Key_Insert");
                model.proExpKey.Resume_Id = resume_id;
                model.proExpKey.Info_Id = model.proExpInfo.Id;
                KeyResumeDal.SaveProjectExperienceKey(model.proExpKey, database, cmd);
                // Unlike the other Add methods, which return bool, this one returns the project Id
                // assigned by the raw insert.
                rurutn = model.proExpInfo.Id;
                transaction.Complete();
            }
            return rurutn;
        }

        /// <summary>
        /// 更新项目经验
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdateProInfo(ProjectExperienceViewModel model, int resume_id)
        {
            // Only Resume_Id is set on the key model. The existing project Id and the key's
            // Info_Id have to arrive already set on the caller's model.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_project_experienceUpdate");
                RawResumeDal.AddRawProjectExperience(model.proExpInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_project_experience_Key_Update");
                model.proExpKey.Resume_Id = resume_id;
                KeyResumeDal.SaveProjectExperienceKey(model.proExpKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region 附加信息

        /// <summary>
        /// 新增附加信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool AddAditionalInfomation(AditionalInfomationViewModel model, int resume_id)
        {
            // Additional information is a single-record section: the raw helper's return value is
            // ignored, and the key row is linked only by Resume_Id.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_additional_informationInsert");
                RawResumeDal.AddRawAditionalInfomation(model.AddInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_additional_information_key_Insert");
                model.AddKey.Resume_Id = resume_id;
                KeyResumeDal.SaveAdditionalInformationKey(model.AddKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        /// <summary>
        /// 更新附加信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdateAditionalInfomation(AditionalInfomationViewModel model, int resume_id)
        {
            // Same as the add path but with the update procedures; Resume_Id is the only link the
            // key model is given here.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_additional_informationUpdate");
                RawResumeDal.AddRawAditionalInfomation(model.AddInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_additional_information_key_Update");
                model.AddKey.Resume_Id = resume_id;
                KeyResumeDal.SaveAdditionalInformationKey(model.AddKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region 职业意向

        /// <summary>
        /// 新增职业意向
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool AddCareerIntension(CareerIntensionViewModel model, int resume_id)
        {
            // Career objective is also written once per resume, so no row id is carried from the
            // raw insert to the key model.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_career_objectiveInsert");
                RawResumeDal.AddRawCareerIntension(model.CareerInfo,resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_career_objective_key_Insert");
                model.CareerKey.Resume_Id = resume_id;
                KeyResumeDal.SaveCareerObjectiveKey(model.CareerKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        /// <summary>
        /// 更新职业意向
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdateCareerIntension(CareerIntensionViewModel model, int resume_id)
        {
            // Update counterpart of AddCareerIntension, passing the update procedures to the same
            // helpers.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_career_objectiveUpdate");
                RawResumeDal.AddRawCareerIntension(model.CareerInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_career_objective_key_Update");
                model.CareerKey.Resume_Id = resume_id;
                KeyResumeDal.SaveCareerObjectiveKey(model.CareerKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region 语言技能

        /// <summary>
        /// 新增语言技能
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool AddLanguageInfo(LanguageSkillViewModel model, int resume_id)
        {
            // Language skill is a list section: the Id returned by the raw insert is stored on
            // LanguageList and then copied to LanguageKey.Info_Id, linking the key row to this
            // entry.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_language_skillInsert");
                model.LanguageList.Id = RawResumeDal.AddRawLanguageSkill(model.LanguageList,resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_language_skill_key_Insert");
                model.LanguageKey.Resume_Id = resume_id;
                model.LanguageKey.Info_Id = model.LanguageList.Id;
                KeyResumeDal.SaveLanguageSkillKey(model.LanguageKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        /// <summary>
        /// 更新语言技能
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdateLanguageInfo(LanguageSkillViewModel model, int resume_id)
        {
            // The key update receives only a refreshed Resume_Id. LanguageKey.Info_Id must already
            // be on the model from the caller.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_language_skillUpdate");
                RawResumeDal.AddRawLanguageSkill(model.LanguageList, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_language_skill_key_Update");
                model.LanguageKey.Resume_Id = resume_id;
                KeyResumeDal.SaveLanguageSkillKey(model.LanguageKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region IT技能

        /// <summary>
        /// 新增IT技能
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool AddITInfo(ITSkillViewModel model, int resume_id)
        {
            // IT skill entries follow the same order: the raw insert returns the Id, it goes onto
            // ITInfo, and from there into ITKey.Info_Id before the key procedure runs.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_it_skillInsert");
                model.ITInfo.Id = RawResumeDal.AddRawITSkill(model.ITInfo,resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_it_skill_key_Insert");
                model.ITKey.Resume_Id = resume_id;
                model.ITKey.Info_Id = model.ITInfo.Id;
                KeyResumeDal.SaveITSkillKey(model.ITKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        /// <summary>
        /// 更新IT技能
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdateITInfo(ITSkillViewModel model, int resume_id)
        {
            // The key model is given only the resume id here; its Info_Id must already be set by
            // the caller.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_it_skillUpdate");
                model.ITInfo.Id = RawResumeDal.AddRawITSkill(model.ITInfo,resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_it_skill_key_Update");
                model.ITKey.Resume_Id = resume_id;
                KeyResumeDal.SaveITSkillKey(model.ITKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region 培训经历

        /// <summary>
        /// 新增培训经历
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool AddTrainingInfo(TrainingViewModel model, int resume_id)
        {
            // Training entries: the Id returned by the raw insert is stored on trainInfo and
            // copied into trainKey.Info_Id so both rows refer to the same entry.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_trainingInsert");
                model.trainInfo.Id = RawResumeDal.AddRawTraining(model.trainInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_training_key_Insert");
                model.trainKey.Resume_Id = resume_id;
                model.trainKey.Info_Id = model.trainInfo.Id;
                KeyResumeDal.SaveTrainingInfoKey(model.trainKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        /// <summary>
        /// 更新培训经历
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdateTrainingInfo(TrainingViewModel model, int resume_id)
        {
            // Only Resume_Id is assigned to the key model; trainKey.Info_Id has to come in with
            // the caller's model.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_trainingUpdate");
                model.trainInfo.Id = RawResumeDal.AddRawTraining(model.trainInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_training_key_Update");
                model.trainKey.Resume_Id = resume_id;
                KeyResumeDal.SaveTrainingInfoKey(model.trainKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region 证书

        /// <summary>
        /// 新增证书信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool AddCertificationInfo(CertificationViewModel model, int resume_id)
        {
            // Certification entries: the raw insert's returned Id goes onto certificationInfo and
            // then into certificationKey.Info_Id before the key procedure runs.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_certificationInsert");
                model.certificationInfo.Id = RawResumeDal.AddRawCertification(model.certificationInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_certification_Key_Insert");
                model.certificationKey.Resume_Id = resume_id;
                model.certificationKey.Info_Id = model.certificationInfo.Id;
                KeyResumeDal.SaveCertificationInfoKey(model.certificationKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        /// <summary>
        /// 更新证书信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdateCertificationInfo(CertificationViewModel model, int resume_id)
        {
            // The key model gets only the resume id; certificationKey.Info_Id must already be set
            // by the caller.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_certificationUpdate");
                model.certificationInfo.Id = RawResumeDal.AddRawCertification(model.certificationInfo, resume_id, database, cmd);

                cmd = database.GetStoredProcCommand("up_t_resume_certification_Key_Update");
                model.certificationKey.Resume_Id = resume_id;
                KeyResumeDal.SaveCertificationInfoKey(model.certificationKey, database, cmd);
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region 其他信息

        /// <summary>
        /// 新增其他信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool AddOtherInfo(RawOtherInfomation model, int resume_id)
        {
            // Other information has no key row: one procedure runs inside the scope, and no key
            // model is saved.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_other_Insert");
                RawResumeDal.AddRawOtherInfo(model, resume_id, database, cmd);

                transaction.Complete();
            }
            return true;
        }

        /// <summary>
        /// 更新其他信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool UpdateOtherInfo(RawOtherInfomation model, int resume_id)
        {
            // Runs the single update procedure for other information inside its own scope; as in
            // the add path, no key procedure is called.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                cmd = database.GetStoredProcCommand("up_t_resume_other_Update");
                RawResumeDal.AddRawOtherInfo(model, resume_id, database, cmd);

                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region 保存简历

        /// <summary>
        /// 插入ResumeID
        /// </summary>
        /// <returns></returns>
        public static bool InsertUserResume(int userid, int resumeid)
        {
            // Links a user to a resume with a single procedure call. This method opens no
            // TransactionScope of its own.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd = database.GetStoredProcCommand("up_t_user_resume_Insert");
            database.AddInParameter(cmd, "userid", DbType.Int32, userid);
            database.AddInParameter(cmd, "resume_id", DbType.Int32, resumeid);
            // The procedure's affected-row count decides the result: 1 or more gives true, and 0
            // or a negative count gives false. An error raised by the procedure throws instead of
            // returning false.
            int result = database.ExecuteNonQuery(cmd);
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 保存解析后的简历
        /// </summary>
        /// <param name="resume"></param>
        /// <returns></returns>
        public static bool SaveAnalyseResume(AnalyseRawResume resume)
        {
            // Writes a whole parsed resume in one TransactionScope, so an exception at any step
            // before Complete aborts the resume row and every section written so far. Ids assigned
            // to the in-memory resume along the way are not reverted, so after a failure the
            // object can hold ids of rows that were rolled back.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd;
            using (TransactionScope transaction = new TransactionScope())
            {
                //插入一份简历
                cmd = database.GetStoredProcCommand("up_t_resumeInsert");
                // The resume row is created first because every later insert needs its id. Both
                // leading arguments are passed as null.
                int newResumeId = RawResumeDal.AddRawResumeRecord(null, null, database, cmd);
                // When the returned id is 0 or less, every section write is skipped. The scope is
                // still completed and true is still returned.
                if (newResumeId > 0)
                {
                    // The new id is written back to resume.Resume_Id, where the caller can read it
                    // after the method returns.
                    resume.Resume_Id = newResumeId;

                    #region 插入个人信息

                    // Personal information is dereferenced without a null check, so
                    // resume.PersonalInfomation, its BaseInfo and its KeyBase must all be present.
                    cmd = database.GetStoredProcCommand("up_t_resume_personal_informationInsert");
                    RawResumeDal.AddRawResumePersonalInfomation(resume.PersonalInfomation.BaseInfo, newResumeId,
                                                                database, cmd);

                    cmd = database.GetStoredProcCommand("up_t_resume_personal_information_key_Insert");
                    resume.PersonalInfomation.KeyBase.Resume_Id = newResumeId;
                    KeyResumeDal.SavePersonalInformationKey(resume.PersonalInfomation.KeyBase, database, cmd);

                    #endregion

                    #region 插入教育信息

                    // Dictionaries are walked by value only; their integer keys play no part in
                    // what is saved. Each entry runs its raw insert and then its key insert before
                    // the next entry starts, in the dictionary's enumeration order.
                    foreach (var eduInfo in resume.Educations)
                    {
                        cmd = database.GetStoredProcCommand("up_t_resume_educationInsert");
                        eduInfo.Value.EduInfo.Id = RawResumeDal.AddRawEducation(eduInfo.Value.EduInfo, newResumeId,
                                                                                database, cmd);

                        cmd = database.GetStoredProcCommand("up_t_resume_education_key_Insert");
                        eduInfo.Value.KeyEduInfo.Resume_Id = newResumeId;
                        eduInfo.Value.KeyEduInfo.Info_Id = eduInfo.Value.EduInfo.Id;
                        KeyResumeDal.SaveEducationKey(eduInfo.Value.KeyEduInfo, database, cmd);
                    }

                    #endregion

                    #region 插入附加信息

                    // Additional information, career objective and other information are written
                    // once per resume. A null section model throws a NullReferenceException, which
                    // aborts the whole save.
                    cmd = database.GetStoredProcCommand("up_t_resume_additional_informationInsert");
                    RawResumeDal.AddRawAditionalInfomation(resume.AdditionalInformation.AddInfo, newResumeId, database,
                                                           cmd);

                    cmd = database.GetStoredProcCommand("up_t_resume_additional_information_key_Insert");
                    resume.AdditionalInformation.AddKey.Resume_Id = newResumeId;
                    KeyResumeDal.SaveAdditionalInformationKey(resume.AdditionalInformation.AddKey, database, cmd);

                    #endregion

                    #region 插入职业目标

                    cmd = database.GetStoredProcCommand("up_t_resume_career_objectiveInsert");
                    RawResumeDal.AddRawCareerIntension(resume.CareerObjective.CareerInfo, newResumeId, database, cmd);

                    cmd = database.GetStoredProcCommand("up_t_resume_career_objective_key_Insert");
                    resume.CareerObjective.CareerKey.Resume_Id = newResumeId;
                    KeyResumeDal.SaveCareerObjectiveKey(resume.CareerObjective.CareerKey, database, cmd);

                    #endregion

                    #region 插入证书信息

                    // Same per-entry pattern as education: the returned certification Id becomes
                    // certificationKey.Info_Id. An empty dictionary writes nothing, and a null one
                    // throws.
                    foreach (var certification in resume.Certifications)
                    {
                        cmd = database.GetStoredProcCommand("up_t_resume_certificationInsert");
                        certification.Value.certificationInfo.Id = RawResumeDal.AddRawCertification(
                            certification.Value.certificationInfo, newResumeId, database, cmd);

                        cmd = database.GetStoredProcCommand("up_t_resume_certification_Key_Insert");
                        certification.Value.certificationKey.Resume_Id = newResumeId;
                        certification.Value.certificationKey.Info_Id = certification.Value.certificationInfo.Id;
                        KeyResumeDal.SaveCertificationInfoKey(certification.Value.certificationKey, database, cmd);
                    }

                    #endregion

                    #region 插入IT技能

                    // Each IT skill entry gets its raw insert, then a key row whose Info_Id is the
                    // Id just returned.
                    foreach (var itinfo in resume.ITSkill)
                    {
                        cmd = database.GetStoredProcCommand("up_t_resume_it_skillInsert");
                        itinfo.Value.ITInfo.Id = RawResumeDal.AddRawITSkill(itinfo.Value.ITInfo, newResumeId, database,
                                                                            cmd);

                        cmd = database.GetStoredProcCommand("up_t_resume_it_skill_key_Insert");
                        itinfo.Value.ITKey.Resume_Id = newResumeId;
                        itinfo.Value.ITKey.Info_Id = itinfo.Value.ITInfo.Id;
                        KeyResumeDal.SaveITSkillKey(itinfo.Value.ITKey, database, cmd);
                    }

                    #endregion

                    #region 插入语言技能

                    // Language skills follow the same pattern: the raw Id is stored on
                    // LanguageList and then copied into LanguageKey.Info_Id.
                    foreach (var languageSkill in resume.LanguageSkill)
                    {
                        cmd = database.GetStoredProcCommand("up_t_resume_language_skillInsert");
                        languageSkill.Value.LanguageList.Id = RawResumeDal.AddRawLanguageSkill(
                            languageSkill.Value.LanguageList, newResumeId, database, cmd);

                        cmd = database.GetStoredProcCommand("up_t_resume_language_skill_key_Insert");
                        languageSkill.Value.LanguageKey.Resume_Id = newResumeId;
                        languageSkill.Value.LanguageKey.Info_Id = languageSkill.Value.LanguageList.Id;
                        KeyResumeDal.SaveLanguageSkillKey(languageSkill.Value.LanguageKey, database, cmd);
                    }

                    #endregion

                    #region 插入其他信息

                    // Other information is written with a single procedure and has no key row, as
                    // in AddOtherInfo.
                    cmd = database.GetStoredProcCommand("up_t_resume_other_Insert");
                    RawResumeDal.AddRawOtherInfo(resume.OtherInfomation, newResumeId, database, cmd);

                    #endregion

                    #region 插入工作经验

                    // Work experiences are inserted before their projects because each nested
                    // project copies the work entry's new Id into WorkExperienceId.
                    foreach (var workinfo in resume.WorkExperiences)
                    {
                        cmd = database.GetStoredProcCommand("up_t_resume_work_experienceInsert");
                        workinfo.Value.workExpInfo.Id = RawResumeDal.AddRawWorkExperience(workinfo.Value.workExpInfo,
                                                                                          newResumeId, database,
                                                                                          cmd);

                        cmd = database.GetStoredProcCommand("up_t_resume_work_experience_key_Insert");
                        workinfo.Value.workExpKey.Resume_Id = newResumeId;
                        workinfo.Value.workExpKey.Info_Id = workinfo.Value.workExpInfo.Id;
                        KeyResumeDal.SaveWorkExperienceKey(workinfo.Value.workExpKey, database, cmd);
                        #region 插入该项目的项目经历

                        // Each nested project is written right after its own work experience,
                        // inside the same outer iteration. A null ProjectViewModel list on any
                        // work entry throws and aborts the save.
                        foreach (var project in workinfo.Value.ProjectViewModel)
                        {
                            cmd = database.GetStoredProcCommand("up_t_resume_project_experienceInsert");
                            // WorkExperienceId must be set before AddRawProjectExperience runs.
                            // For example, a work entry whose insert returned 12 gives each of its
                            // projects WorkExperienceId = 12.
                            project.proExpInfo.WorkExperienceId = workinfo.Value.workExpInfo.Id;
                            project.proExpInfo.Id = RawResumeDal.AddRawProjectExperience(project.proExpInfo, newResumeId,
                                                                                          database, cmd);

                            cmd = database.GetStoredProcCommand("up_t_resume_project_experience_Key_Insert");
                            project.proExpKey.Resume_Id = newResumeId;
                            project.proExpKey.Info_Id = project.proExpInfo.Id;
                            KeyResumeDal.SaveProjectExperienceKey(project.proExpKey, database, cmd);
                        }

                        #endregion
                    }

                    #endregion

                    #region 插入没有绑定工作的项目经验

                    // Projects not nested under a work experience are inserted here without
                    // touching WorkExperienceId, so they keep whatever value their model already
                    // holds.
                    foreach (var project in resume.ProjectExperience)
                    {
                        cmd = database.GetStoredProcCommand("up_t_resume_project_experienceInsert");
                        project.Value.proExpInfo.Id = RawResumeDal.AddRawProjectExperience(project.Value.proExpInfo,
                                                                                           newResumeId, database, cmd);

                        cmd = database.GetStoredProcCommand("up_t_resume_project_experience_Key_Insert");
                        project.Value.proExpKey.Resume_Id = newResumeId;
                        project.Value.proExpKey.Info_Id = project.Value.proExpInfo.Id;
                        KeyResumeDal.SaveProjectExperienceKey(project.Value.proExpKey, database, cmd);
                    }

                    #endregion

                    #region 插入简历关键字

                    // The resume-level key row is written after most sections. Its model,
                    // resume.Resume, gets the new id first like every other key model.
                    cmd = database.GetStoredProcCommand("up_t_resume_key_Insert");
                    resume.Resume.Resume_Id = newResumeId;
                    KeyResumeDal.SaveResumeKey(resume.Resume, database, cmd);

                    #endregion

                    #region 插入培训经历

                    // Training entries are written last: each raw insert's Id becomes
                    // trainKey.Info_Id before the key procedure runs.
                    foreach (var train in resume.TraingInfo)
                    {
                        cmd = database.GetStoredProcCommand("up_t_resume_trainingInsert");
                        train.Value.trainInfo.Id = RawResumeDal.AddRawTraining(train.Value.trainInfo,
                                                                               newResumeId, database,
                                                                               cmd);

                        cmd = database.GetStoredProcCommand("up_t_resume_training_key_Insert");
                        train.Value.trainKey.Resume_Id = newResumeId;
                        train.Value.trainKey.Info_Id = train.Value.trainInfo.Id;
                        KeyResumeDal.SaveTrainingInfoKey(train.Value.trainKey, database, cmd);
                    }

                    #endregion
                }

                // Complete is reached whenever no exception was thrown, including the branch where
                // the resume insert gave no usable id.
                transaction.Complete();
            }
            return true;
        }

        #endregion

        #region 获取简历

        /// <summary>
        /// 获取原始简历
        /// </summary>
        /// <param name="resume_id"></param>
        /// <returns></returns>
        public static AnalyseRawResume GetAnalyseResume(int resume_id)
        {
            // Each section is read by a separate helper call, with no TransactionScope, so the
            // parts are not read as one snapshot. resume_id is not checked beforehand; an unknown
            // id yields whatever each helper returns when it finds no rows.
            AnalyseRawResume resume =new AnalyseRawResume();
            resume.Resume_Id = resume_id;
            // Single-record sections pair one raw read with one key read by resume id. List
            // sections below instead fetch one key row per raw row.
            resume.Resume = KeyResumeDal.GetKeyResume(resume_id);
            resume.PersonalInfomation = new BaseInfoViewModel()
                                            {
                                                BaseInfo = RawResumeDal.GetRawPersonalInformation(resume_id),
                                                KeyBase = KeyResumeDal.GetKeytPersonalInformation(resume_id),
                                            };
            resume.AdditionalInformation = new AditionalInfomationViewModel()
                                               {
                                                   AddInfo = RawResumeDal.GetRawAdditionalInfomation(resume_id),
                                                   AddKey =
                                                       KeyResumeDal.GetKeyAdditionalInfomation(
                                                           resume_id),
                                               };
            resume.CareerObjective = new CareerIntensionViewModel()
                                         {
                                             CareerInfo = RawResumeDal.GetRawCareerIntension(resume_id),
                                             CareerKey = KeyResumeDal.GetKeyCareerIntension(resume_id)
                                         };
            // Dictionary keys come from IndexOf. For items equal only to themselves, the keys are
            // 0, 1, 2 … in list order, so three certifications get keys 0, 1 and 2. If two items
            // compared equal, IndexOf would return the earlier position and Add would throw on the
            // duplicate key.
            List<RawCertification> rawCertificationList = RawResumeDal.GetRawCertifications(resume_id);
            resume.Certifications =new Dictionary<int, CertificationViewModel>();
            foreach (var temp in rawCertificationList)
            {
                // Each key row is fetched by the pair (resume_id, temp.Id), one database call per
                // certification. IndexOf also scans the list on every pass, so the loop's cost
                // grows with the square of the list length.
                resume.Certifications.Add(rawCertificationList.IndexOf(temp), new CertificationViewModel
                                                                                  {
                                                                                      certificationInfo = temp,
                                                                                      certificationKey =KeyResumeDal.GetKeyCertification(resume_id,temp.Id)
                                                                                  });
            }
            // Education entries are rebuilt the same way, each paired with the key row that has
            // its Id as the info id.
            List<RawEducation> rawEducationList = RawResumeDal.GetRawEducations(resume_id);
            resume.Educations = new Dictionary<int, EduInfoViewModel>();
            foreach (var temp in rawEducationList)
            {
                resume.Educations.Add(rawEducationList.IndexOf(temp), new EduInfoViewModel
                                                                          {
                                                                            EduInfo = temp,
                                                                            KeyEduInfo = KeyResumeDal.GetKeyEducations(resume_id, temp.Id)
                                                                          });
            }
            // IT skills are rebuilt into ITSkillViewModel entries, each holding the raw row and
            // the key row looked up by that row's Id.
            List<RawSkill> rawITSkillList = RawResumeDal.GetRawITSkills(resume_id);
            resume.ITSkill = new Dictionary<int, ITSkillViewModel>();
            foreach (var temp in rawITSkillList)
            {
                resume.ITSkill.Add(rawITSkillList.IndexOf(temp), new ITSkillViewModel()
                                                                     {
                                                                         ITInfo =temp,
                                                                         ITKey =KeyResumeDal.GetKeyITSkills(resume_id,temp.Id)
                                                                     });
            }
            // Training rows are rebuilt the same way, one key lookup per row.
            List<RawTraining> rawTrainingList = RawResumeDal.GetRawTrainings(resume_id);
            resume.TraingInfo = new Dictionary<int, TrainingViewModel>();
            foreach (var temp in rawTrainingList)
            {
                resume.TraingInfo.Add(rawTrainingList.IndexOf(temp), new TrainingViewModel()
                                                                         {
                                                                             trainInfo = temp,
                                                                             trainKey =KeyResumeDal.GetKeyTraining(resume_id,temp.Id)
                                                                         });
            }
            // All project rows for the resume go into this flat dictionary. The work-experience
            // view models built below are given no project list by this method.
            List<RawProjectExperience> rawProjectExperiencesList = RawResumeDal.GetRawProjectExperiences(resume_id);
            resume.ProjectExperience = new Dictionary<int, ProjectExperienceViewModel>();
            foreach (var temp in rawProjectExperiencesList)
            {
                resume.ProjectExperience.Add(rawProjectExperiencesList.IndexOf(temp), new ProjectExperienceViewModel
                                                                                          {
                                                                                              proExpInfo = temp,
                                                                                              proExpKey =KeyResumeDal.GetKeyProjectExperiences(resume_id,temp.Id)
                                                                                          });
            }
            // Work experiences are rebuilt with their key rows, looked up by resume id and each
            // row's Id.
            List<RawWorkExperience> rawWorkExperiencesList = RawResumeDal.GetRawWorkExperience(resume_id);
            resume.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
            foreach (var temp in rawWorkExperiencesList)
            {
                resume.WorkExperiences.Add(rawWorkExperiencesList.IndexOf(temp), new WorkExperienceViewModel
                                                                                     {
                                                                                         workExpInfo = temp,
                                                                                         workExpKey =
                                                                                             KeyResumeDal.
                                                                                             GetWorkExperience(
                                                                                                 resume_id,
                                                                                                 temp.Id)
                                                                                     });
            }
            // Other information and file information are single reads by resume id, assigned
            // directly without a key model.
            resume.OtherInfomation = RawResumeDal.GetOtherInfomation(resume_id);
            resume.FileInfo = RawResumeDal.GetFileInfo(resume_id);
            return resume;
        }


        /// <summary>
        /// 分页获取文件列表
        /// </summary>
        /// <param name="pageSize">每页条数</param>
        /// <param name="pageIndex">页数</param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static List<FileModel> GetFiles(int pageSize, int pageIndex, int state)
        {
            // pageIndex is 1-based: startnum is pageSize * (pageIndex - 1), so pageSize 20 and
            // pageIndex 3 send startnum 40 and getnum 20. A pageIndex of 0 or less sends a
            // negative startnum, and the product is plain int arithmetic with no range check.
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd = database.GetStoredProcCommand("up_t_resume_Get");
            database.AddInParameter(cmd, "startnum", DbType.Int32, pageSize * (pageIndex - 1));
            database.AddInParameter(cmd, "getnum", DbType.Int32, pageSize);

            // state is passed straight to the procedure; which values it accepts is decided there.
            database.AddInParameter(cmd, "state", DbType.Int32, state);

            List<FileModel> resList = new List<FileModel>();
            // The using block closes the reader even if a row conversion throws, in which case the
            // rows read so far are lost with the exception.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // Convert.ToInt32 throws if resume_id comes back as DBNull, while the two text
                    // columns are read through ReaderHelper.GetString.
                    resList.Add(new FileModel()
                                    {
                                        Resume_Id = Convert.ToInt32(reader["resume_id"]),
                                        FileKey = ReaderHelper.GetString(reader, "filekey"),
                                        FileName = ReaderHelper.GetString(reader, "filename")
                                    });
                }
            }
            // A page with no rows yields an empty list, never null.
            return resList;
        }
        #endregion
    }
}

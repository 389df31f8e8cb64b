/*
 * Stores and loads the "key" strings for each section of a parsed resume through SQL Server stored
 * procedures, using the Enterprise Library Data block. The Save methods take a Database and a
 * DbCommand from the caller, add named input parameters from a model, run the command and return
 * true or false instead of throwing. The Get methods create their own Database from
 * connectionStringName and call a fixed stored procedure by resume_id, and for repeatable sections
 * also by info_id. They copy reader columns into a new model and return that model even when no
 * row is found or the query fails, logging any exception.
 */
using System;
using System.Text;
using Daldezo.ResumeParse.Common.DataContracts;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization.Json;
using System.Data.OleDb;
using Garlavik.Logging;
using Daldezo.ResumeParse.Common;
using System.Transactions;

namespace Daldezo.ResumeParse.RawResumeData.Dal
{
    /// <summary>
    /// Only static members are declared, so the class is used without an instance. It holds no
    /// state apart from the connection string name that the Get methods share.
    /// </summary>
    public sealed class KeyResumeDal
    {
        /// <summary>
        /// Every Get method passes this name to DatabaseFactory.CreateDatabase, so it must match a
        /// connection entry in the application's configuration. The Save methods never read it; the
        /// Database their caller passes decides where the write goes.
        /// </summary>
        static string connectionStringName = "ResumeAnalyseResearch";

        #region KeyResume
        /// <summary>
        /// Writes the per-section key strings for one resume. The caller must pass a command that
        /// already targets a stored procedure taking these twelve parameter names. This method only
        /// adds parameters and executes. Because the parameters are added to the command passed in,
        /// reusing one command for a second call would give it a second set with the same names.
        /// </summary>
        public static bool SaveResumeKey(KeyResume model, Database db, DbCommand command)
        {
            // The resume id is the only typed parameter here. The other eleven values are sent as
            // DbType.String, whatever the procedure does with them.
            db.AddInParameter(command, "resume_id", DbType.Int32, model.Resume_Id);
            db.AddInParameter(command, "education", DbType.String, model.KeyEducation);
            db.AddInParameter(command, "career_objective", DbType.String, model.KeyCareerObjective);
            db.AddInParameter(command, "it_skill", DbType.String, model.KeySkill);
            db.AddInParameter(command, "language_skill", DbType.String, model.KeyLanguageSkill);
            db.AddInParameter(command, "training", DbType.String, model.KeyTraining);
            db.AddInParameter(command, "person_info", DbType.String, model.KeyPersonInfo);
            db.AddInParameter(command, "work_experience", DbType.String, model.KeyWorkExperience);
            db.AddInParameter(command, "self_assessment", DbType.String, model.KeySelfAssessment);
            db.AddInParameter(command, "addInfo", DbType.String, model.KeyAddInfo);
            db.AddInParameter(command, "certification", DbType.String, model.KeyCertification);
            db.AddInParameter(command, "project_experience", DbType.String, model.KeyProjectExperience);
            // Nothing is opened or executed before this point, so a failure while adding
            // parameters above is not caught and reaches the caller as an exception.
            try
            {
                db.ExecuteNonQuery(command);
            }
            catch (SqlException e1)
            {
                // C# requires the SqlException clause to come before the general Exception clause.
                // Both end the same way: the failure reaches the caller only as false, with no
                // logging and no rethrow.
                return false;
            }
            catch (Exception exp)
            {
                // Catches any non-SQL failure from ExecuteNonQuery, such as a command the Database
                // cannot run, and reports it the same way as a SQL error.
                return false;
            }
            // True means only that ExecuteNonQuery did not throw. The affected row count is
            // discarded, so a procedure that changes zero rows still yields true.
            return true;
        }
        /// <summary>
        /// Saves the additional-information keys for one resume. It uses the same pattern as
        /// SaveResumeKey: the caller supplies the command, eight named parameters are added, and
        /// the outcome is a bool.
        /// </summary>
        public static bool SaveAdditionalInformationKey(KeyAdditionalInformation model, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, model.Resume_Id);
            db.AddInParameter(command, "patents", DbType.String, model.KeyPatents);
            db.AddInParameter(command, "hobbies", DbType.String, model.KeyHobbies);
            db.AddInParameter(command, "rewards", DbType.String, model.KeyRewards);
            db.AddInParameter(command, "works", DbType.String, model.KeyWorks);
            db.AddInParameter(command, "thesis", DbType.String, model.KeyThesis);
            db.AddInParameter(command, "other", DbType.String, model.KeyOther);
            db.AddInParameter(command, "letter", DbType.String, model.KeyLetter);
            // A self_assessment value is also written by SaveResumeKey. Here it comes from
            // KeyAdditionalInformation, so the two writes can carry different strings.
            db.AddInParameter(command, "self_assessment", DbType.String, model.KeySelfAssessment);
            try
            {
                db.ExecuteNonQuery(command);
            }
            catch (SqlException e1)
            {
                return false;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }
        #endregion KeyResume

        #region KeyResumeSingle
        /// <summary>
        /// Writes the career-objective keys for one resume, taking its values from a
        /// KeyCareerIntension. The command must target a procedure that accepts these nine names.
        /// </summary>
        public static bool SaveCareerObjectiveKey(KeyCareerIntension item, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, item.Resume_Id);
            db.AddInParameter(command, "industry", DbType.String, item.KeyDesiredIndustry);
            db.AddInParameter(command, "location", DbType.String, item.KeyDesiredLocation);
            db.AddInParameter(command, "position", DbType.String, item.KeyDesiredPosition);
            // Salary is passed as a string, not a number, so any currency or range text in the key
            // reaches the database unchanged. The currency has its own parameter two lines down.
            db.AddInParameter(command, "salary", DbType.String, item.KeyDesiredSalary);
            db.AddInParameter(command, "employment_type", DbType.String, item.KeyDesiredTypeOfEmployment);
            db.AddInParameter(command, "salary_currency", DbType.String, item.KeyDesiredSalaryCurrency);
            db.AddInParameter(command, "availability", DbType.String, item.KeyDesiredAvailability);
            db.AddInParameter(command, "other", DbType.String, item.KeyOther);
            try
            {
                db.ExecuteNonQuery(command);
            }
            catch (SqlException e1)
            {
                return false;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Saves one education entry's keys. Unlike the single-per-resume sections, this one is
        /// identified by both info_id and resume_id, so one resume can hold several education rows.
        /// </summary>
        public static bool SaveEducationKey(KeyEducation model, Database db, DbCommand command)
        {
            // info_id is added before resume_id here, but in the other info_id methods it comes
            // after. With named parameters the order should not matter, but it is not uniform.
            db.AddInParameter(command, "info_id", DbType.Int32, model.Info_Id);
            db.AddInParameter(command, "resume_id", DbType.Int32, model.Resume_Id);
            db.AddInParameter(command, "degree", DbType.String, model.KeyDegree);
            db.AddInParameter(command, "major", DbType.String, model.KeyMajor);
            db.AddInParameter(command, "school", DbType.String, model.KeySchool);
            db.AddInParameter(command, "other", DbType.String, model.KeyOther);
            try
            {
                db.ExecuteNonQuery(command);
            }
            catch (SqlException e1)
            {
                return false;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Saves the personal-information keys for one resume. At fifteen parameters it is the
        /// largest write in the class, with the resume id as the only typed value.
        /// </summary>
        public static bool SavePersonalInformationKey(KeytPersonalInformation model, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, model.Resume_Id);
            db.AddInParameter(command, "address", DbType.String, model.KeyAddress);
            // The date of birth is sent as DbType.String, so whatever text format the key holds is
            // stored without being parsed or checked as a date.
            db.AddInParameter(command, "date_of_birth", DbType.String, model.KeyDateOfBirth);
            db.AddInParameter(command, "email", DbType.String, model.KeyEmail);
            db.AddInParameter(command, "gender", DbType.String, model.KeyGender);
            db.AddInParameter(command, "hokou", DbType.String, model.KeyHoKou);
            db.AddInParameter(command, "id_type", DbType.String, model.KeyIDType);
            db.AddInParameter(command, "id_number", DbType.String, model.KeyIDNumber);
            // The parameter name mariatal_status is spelled this way, and
            // GetKeytPersonalInformation reads a column with the same spelling. Both must agree
            // with the procedure and the result set.
            db.AddInParameter(command, "mariatal_status", DbType.String, model.KeyMariatalStatus);
            db.AddInParameter(command, "name", DbType.String, model.KeyName);
            db.AddInParameter(command, "nationality", DbType.String, model.KeyNationality);
            db.AddInParameter(command, "phone", DbType.String, model.KeyPhone);
            db.AddInParameter(command, "post_code", DbType.String, model.KeyPostCode);
            // Years of work experience are passed as text, so a value such as "5" or "5+" goes to
            // the database as is.
            db.AddInParameter(command, "work_years", DbType.String, model.KeyYearOfWorkExpeience);
            db.AddInParameter(command, "other", DbType.String, model.KeyOther);
            try
            {
                db.ExecuteNonQuery(command);
            }
            catch (SqlException e1)
            {
                return false;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Saves one work-experience entry's keys, keyed by resume_id and info_id. Of the two
        /// readers that call the same work-experience procedure, only GetWorkExperience reads
        /// achievement back, and only GetKeyWorkExperiences reads company_type and
        /// project_experience.
        /// </summary>
        public static bool SaveWorkExperienceKey(KeyWorkExperience model, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, model.Resume_Id);
            db.AddInParameter(command, "info_id", DbType.Int32, model.Info_Id);
            db.AddInParameter(command, "achievement", DbType.String, model.KeyAchievement);
            db.AddInParameter(command, "company", DbType.String, model.KeyCompany);
            db.AddInParameter(command, "company_type", DbType.String, model.KeyCompanyType);
            db.AddInParameter(command, "direct_report_to", DbType.String, model.KeyDirectReport);
            db.AddInParameter(command, "industry", DbType.String, model.KeyIndustry);
            db.AddInParameter(command, "job_description", DbType.String, model.KeyJobDescription);
            db.AddInParameter(command, "job_title", DbType.String, model.KeyJobTitle);
            db.AddInParameter(command, "location", DbType.String, model.KeyLocation);
            // Monthly salary and, on the next line, the number of subordinates are strings, so
            // non-numeric text is accepted here without conversion.
            db.AddInParameter(command, "monthly_salary", DbType.String, model.KeyMonthlysalary);
            db.AddInParameter(command, "number_of_subordinate", DbType.String, model.KeyNumberOfSubordinate);
            db.AddInParameter(command, "project_experience", DbType.String, model.KeyProjectExperience);
            db.AddInParameter(command, "other", DbType.String, model.KeyOther);
            try
            {
                db.ExecuteNonQuery(command);
            }
            catch (SqlException e1)
            {
                return false;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Saves one language-skill entry's keys. The resume_id and info_id pair identifies the
        /// entry, as in the other repeatable sections.
        /// </summary>
        public static bool SaveLanguageSkillKey(KeyLanguageSkill language, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, language.Resume_Id);
            db.AddInParameter(command, "info_id", DbType.Int32, language.Info_Id);
            db.AddInParameter(command, "language", DbType.String, language.KeyLanguage);
            db.AddInParameter(command, "language_level", DbType.String, language.KeyLanguageLevel);
            // The oral_level parameter takes its value from the model member Keyo0alLevel.
            // GetKeyLanguageSkills writes the column back into that same member.
            db.AddInParameter(command, "oral_level", DbType.String, language.Keyo0alLevel);
            db.AddInParameter(command, "other", DbType.String, language.KeyOther);
            try
            {
                db.ExecuteNonQuery(command);
            }
            catch (SqlException e1)
            {
                return false;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Saves one IT-skill entry's keys. The skill parameter comes from KeySkillName, and
        /// experience and level are sent as plain strings.
        /// </summary>
        public static bool SaveITSkillKey(KeySkill it, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, it.Resume_Id);
            db.AddInParameter(command, "info_id", DbType.Int32, it.Info_Id);
            db.AddInParameter(command, "experience", DbType.String, it.KeyExperience);
            db.AddInParameter(command, "level", DbType.String, it.KeyLevel);
            db.AddInParameter(command, "skill", DbType.String, it.KeySkillName);
            db.AddInParameter(command, "other", DbType.String, it.KeyOther);
            try
            {
                db.ExecuteNonQuery(command);
            }
            catch (SqlException e1)
            {
                return false;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Saves one project-experience entry's keys, including its start and end dates as strings.
        /// </summary>
        public static bool SaveProjectExperienceKey(KeyProjectExperience pe, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, pe.Resume_Id);
            db.AddInParameter(command, "info_id", DbType.Int32, pe.Info_Id);
            db.AddInParameter(command, "starting_date", DbType.String, pe.KeyStartingDate);
            db.AddInParameter(command, "ending_date", DbType.String, pe.KeyEndingDate);
            db.AddInParameter(command, "description", DbType.String, pe.KeyDescription);
            db.AddInParameter(command, "job_duty", DbType.String, pe.KeyJobDuty);
            db.AddInParameter(command, "project_name", DbType.String, pe.KeyProjectName);
            db.AddInParameter(command, "other", DbType.String, pe.KeyOther);
            try
            {
                db.ExecuteNonQuery(command);
            }
            catch (SqlException e1)
            {
                return false;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Saves one training entry's keys. training_location is added after other, which only
        /// matters if the procedure binds parameters by position instead of by name.
        /// </summary>
        public static bool SaveTrainingInfoKey(KeyTraining model, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, model.Resume_Id);
            db.AddInParameter(command, "info_id", DbType.Int32, model.Info_Id);
            db.AddInParameter(command, "archieved_certification", DbType.String, model.KeyArchievedCertification);
            db.AddInParameter(command, "course", DbType.String, model.KeyCourse);
            db.AddInParameter(command, "starting_date", DbType.String, model.KeyStartingDate);
            db.AddInParameter(command, "ending_date", DbType.String, model.KeyEndingDate);
            db.AddInParameter(command, "training_institution", DbType.String, model.KeyTrainingInstitution);
            db.AddInParameter(command, "other", DbType.String, model.KeyOther);
            db.AddInParameter(command, "training_location", DbType.String, model.KeyTrainingLocation);
            try
            {
                db.ExecuteNonQuery(command);
            }
            catch (SqlException e1)
            {
                return false;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Saves one certification entry's keys. receiving_date is a string, like the other dates
        /// in this class.
        /// </summary>
        public static bool SaveCertificationInfoKey(KeyCertification model, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, model.Resume_Id);
            db.AddInParameter(command, "info_id", DbType.Int32, model.Info_Id);
            db.AddInParameter(command, "receiving_date", DbType.String, model.KeyReceiveDate);
            db.AddInParameter(command, "name", DbType.String, model.KeyName);
            db.AddInParameter(command, "score", DbType.String, model.KeyScore);
            // The other parameter is filled from OtherInfo, not from a KeyOther member like the
            // other Save methods use. GetKeyCertification reads the column back into OtherInfo.
            db.AddInParameter(command, "other", DbType.String, model.OtherInfo);
            try
            {
                db.ExecuteNonQuery(command);
            }
            catch (SqlException e1)
            {
                return false;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the personal-information keys for one resume. It always returns a non-null object:
        /// fully filled when a row is found, and left at its defaults when there is no row or the
        /// query fails.
        /// </summary>
        public static KeytPersonalInformation GetKeytPersonalInformation(int resume_id)
        {
            // Each call creates its own Database from the shared connection string name, so the
            // Get methods do not depend on any state the caller sets up.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_personal_information_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            // The model is created before the try block so that the return statement below still
            // has an object to return after an exception has been caught and logged.
            KeytPersonalInformation keypersonalInformation = new KeytPersonalInformation();
            try
            {
                // The using block disposes the reader even when a mapping line throws partway
                // through, which leaves the model partly filled.
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    // Only the first row is read. Any further rows the procedure returns are
                    // ignored.
                    if (reader.Read())
                    {
                        // Resume_Id is set from the argument, not from a column, and only when a
                        // row exists. A default Resume_Id in the result is the only sign that
                        // nothing was found.
                        keypersonalInformation.Resume_Id = resume_id;
                        keypersonalInformation.KeyAddress = ReaderHelper.GetString(reader, "address");
                        keypersonalInformation.KeyDateOfBirth = ReaderHelper.GetString(reader, "date_of_birth");
                        keypersonalInformation.KeyEmail = ReaderHelper.GetString(reader, "email");
                        keypersonalInformation.KeyGender = ReaderHelper.GetString(reader, "gender");
                        keypersonalInformation.KeyHoKou = ReaderHelper.GetString(reader, "hokou");
                        keypersonalInformation.KeyIDNumber = ReaderHelper.GetString(reader, "id_number");
                        keypersonalInformation.KeyIDType = ReaderHelper.GetString(reader, "id_type");
                        keypersonalInformation.KeyMariatalStatus = ReaderHelper.GetString(reader, "mariatal_status");
                        keypersonalInformation.KeyName = ReaderHelper.GetString(reader, "name");
                        keypersonalInformation.KeyNationality = ReaderHelper.GetString(reader, "nationality");
                        keypersonalInformation.KeyPhone = ReaderHelper.GetString(reader, "phone");
                        keypersonalInformation.KeyPostCode = ReaderHelper.GetString(reader, "post_code");
                        keypersonalInformation.KeyYearOfWorkExpeience = ReaderHelper.GetString(reader, "work_years");
                        // The column is read as "Other" with a capital O, while the matching Save
                        // parameter is "other". Whether this still matches depends on how
                        // ReaderHelper.GetString looks up columns.
                        keypersonalInformation.KeyOther = ReaderHelper.GetString(reader, "Other");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                // The exception is logged, not rethrown, so the caller cannot tell a failed query
                // from a missing row.
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                LoggerHelper.WriteException(exp);
            }
            // Returns the same instance in every case. Its fields are set only up to the point
            // where reading stopped.
            return keypersonalInformation;
        }
        /// <summary>
        /// Loads the additional-information keys for one resume. It uses the first-row-only pattern
        /// of GetKeytPersonalInformation and returns an unfilled object when there is no row.
        /// </summary>
        public static KeyAdditionalInformation GetKeyAdditionalInfomation(int resume_id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_additional_information_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            KeyAdditionalInformation additioninalInfo = new KeyAdditionalInformation();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    if (reader.Read())
                    {
                        // As in the other single-row readers, Resume_Id is assigned only inside
                        // the Read branch, so an empty result leaves it at its default.
                        additioninalInfo.Resume_Id = resume_id;
                        additioninalInfo.KeyHobbies = ReaderHelper.GetString(reader, "hobbies");
                        additioninalInfo.KeyLetter = ReaderHelper.GetString(reader, "letter");
                        additioninalInfo.KeyPatents = ReaderHelper.GetString(reader, "patents");
                        additioninalInfo.KeyRewards = ReaderHelper.GetString(reader, "rewards");
                        additioninalInfo.KeySelfAssessment = ReaderHelper.GetString(reader, "self_assessment");
                        additioninalInfo.KeyThesis = ReaderHelper.GetString(reader, "thesis");
                        additioninalInfo.KeyWorks = ReaderHelper.GetString(reader, "works");
                        additioninalInfo.KeyOther = ReaderHelper.GetString(reader, "Other");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                LoggerHelper.WriteException(exp);
            }
            return additioninalInfo;
        }
        /// <summary>
        /// Loads the career-objective keys for one resume into a KeyCareerIntension, reading only
        /// the first row the procedure returns.
        /// </summary>
        public static KeyCareerIntension GetKeyCareerIntension(int resume_id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_career_objective_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            KeyCareerIntension careerIntension = new KeyCareerIntension();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    if (reader.Read())
                    {
                        careerIntension.Resume_Id = resume_id;
                        careerIntension.KeyDesiredAvailability = ReaderHelper.GetString(reader, "availability");
                        careerIntension.KeyDesiredIndustry = ReaderHelper.GetString(reader, "industry");
                        careerIntension.KeyDesiredLocation = ReaderHelper.GetString(reader, "location");
                        careerIntension.KeyDesiredPosition = ReaderHelper.GetString(reader, "position");
                        careerIntension.KeyDesiredSalary = ReaderHelper.GetString(reader, "salary");
                        careerIntension.KeyDesiredSalaryCurrency = ReaderHelper.GetString(reader, "salary_currency");
                        careerIntension.KeyDesiredTypeOfEmployment = ReaderHelper.GetString(reader, "employment_type");
                        careerIntension.KeyOther = ReaderHelper.GetString(reader, "Other");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                LoggerHelper.WriteException(exp);
            }
            return careerIntension;
        }
        /// <summary>
        /// Loads one work-experience entry by resume_id and info_id. It does not read the
        /// achievement column that GetWorkExperience maps from the same procedure.
        /// </summary>
        public static KeyWorkExperience GetKeyWorkExperiences(int resume_id, int info_id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_work_experience_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            db.AddInParameter(command, "info_id", DbType.Int32, info_id);
            KeyWorkExperience workexperience = new KeyWorkExperience();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    // Unlike the single-row readers, this loops over every row and overwrites the
                    // same object each time, so the last row wins. For example, if two rows come
                    // back with company A and then B, the result holds B.
                    while (reader.Read())
                    {
                        // The ids come from the arguments and are set once per row. With no rows,
                        // both stay at their defaults.
                        workexperience.Info_Id = info_id;
                        workexperience.Resume_Id = resume_id;
                        workexperience.KeyCompany = ReaderHelper.GetString(reader, "company");
                        workexperience.KeyCompanyType = ReaderHelper.GetString(reader, "company_type");
                        workexperience.KeyDirectReport = ReaderHelper.GetString(reader, "direct_report_to");
                        workexperience.KeyIndustry = ReaderHelper.GetString(reader, "industry");
                        workexperience.KeyJobDescription = ReaderHelper.GetString(reader, "job_description");
                        workexperience.KeyJobTitle = ReaderHelper.GetString(reader, "job_title");
                        workexperience.KeyLocation = ReaderHelper.GetString(reader, "location");
                        workexperience.KeyMonthlysalary = ReaderHelper.GetString(reader, "monthly_salary");
                        workexperience.KeyNumberOfSubordinate = ReaderHelper.GetString(reader, "number_of_subordinate");
                        workexperience.KeyProjectExperience = ReaderHelper.GetString(reader, "project_experience");
                        // KeyAchievement is not assigned here, so a caller that needs it must use
                        // GetWorkExperience.
                        workexperience.KeyOther = ReaderHelper.GetString(reader, "Other");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                LoggerHelper.WriteException(exp);
            }
            return workexperience;
        }
        /// <summary>
        /// Loads one education entry by resume_id and info_id. Every returned row is applied in
        /// turn, so only the last row's degree, major, school and other values remain.
        /// </summary>
        public static KeyEducation GetKeyEducations(int resume_id, int info_id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_education_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            db.AddInParameter(command, "info_id", DbType.Int32, info_id);
            KeyEducation education = new KeyEducation();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        education.Info_Id = info_id;
                        education.Resume_Id = resume_id;
                        education.KeyDegree = ReaderHelper.GetString(reader, "degree");
                        education.KeyMajor = ReaderHelper.GetString(reader, "major");
                        education.KeySchool = ReaderHelper.GetString(reader, "school");
                        education.KeyOther = ReaderHelper.GetString(reader, "Other");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                LoggerHelper.WriteException(exp);
            }
            return education;
        }
        /// <summary>
        /// Loads one project-experience entry by resume_id and info_id, keeping the values from the
        /// last row returned.
        /// </summary>
        public static KeyProjectExperience GetKeyProjectExperiences(int resume_id, int info_id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_project_experience_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            db.AddInParameter(command, "info_id", DbType.Int32, info_id);
            KeyProjectExperience projectExp = new KeyProjectExperience();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        projectExp.Info_Id = info_id;
                        projectExp.Resume_Id = resume_id;
                        // A DBNull value leaves work_experience_id at its default.
                        if (!(reader["work_experience_id"] is DBNull))
                            projectExp.work_experience_id = Convert.ToInt32(reader["work_experience_id"]);
                        // Only description, job_duty, project_name and Other are mapped as
                        // strings. starting_date and ending_date, which SaveProjectExperienceKey
                        // writes, are not read back into the model.
                        projectExp.KeyDescription = ReaderHelper.GetString(reader, "description");
                        projectExp.KeyJobDuty = ReaderHelper.GetString(reader, "job_duty");
                        projectExp.KeyProjectName = ReaderHelper.GetString(reader, "project_name");
                        projectExp.KeyOther = ReaderHelper.GetString(reader, "Other");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                // This clause also catches a Convert.ToInt32 failure on a work_experience_id value
                // that is not numeric. The object is then returned with the fields read so far.
                LoggerHelper.WriteException(exp);
            }
            return projectExp;
        }
        /// <summary>
        /// Loads one IT-skill entry by resume_id and info_id. The skill column fills KeySkillName,
        /// matching the parameter SaveITSkillKey sends.
        /// </summary>
        public static KeySkill GetKeyITSkills(int resume_id, int info_id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_it_skill_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            db.AddInParameter(command, "info_id", DbType.Int32, info_id);
            KeySkill its = new KeySkill();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        its.Info_Id = info_id;
                        its.Resume_Id = resume_id;
                        its.KeyExperience = ReaderHelper.GetString(reader, "experience");
                        its.KeyLevel = ReaderHelper.GetString(reader, "level");
                        its.KeySkillName = ReaderHelper.GetString(reader, "skill");
                        its.KeyOther = ReaderHelper.GetString(reader, "Other");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                LoggerHelper.WriteException(exp);
            }
            // When the procedure returns several rows, the returned KeySkill reflects only the
            // last one.
            return its;
        }
        /// <summary>
        /// Loads one language-skill entry by resume_id and info_id, applying each row in turn to
        /// the same object.
        /// </summary>
        public static KeyLanguageSkill GetKeyLanguageSkills(int resume_id, int info_id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_language_skill_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            db.AddInParameter(command, "info_id", DbType.Int32, info_id);
            KeyLanguageSkill language = new KeyLanguageSkill();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {

                        language.Info_Id = info_id;
                        language.Resume_Id = resume_id;
                        language.KeyLanguage = ReaderHelper.GetString(reader, "language");
                        language.KeyLanguageLevel = ReaderHelper.GetString(reader, "language_level");
                        // The oral_level column goes into Keyo0alLevel, the same member
                        // SaveLanguageSkillKey reads when it writes oral_level.
                        language.Keyo0alLevel = ReaderHelper.GetString(reader, "oral_level");
                        language.KeyOther = ReaderHelper.GetString(reader, "Other");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                LoggerHelper.WriteException(exp);
            }
            return language;
        }
        /// <summary>
        /// Loads one certification entry by resume_id and info_id, with the last row's values
        /// winning if there are several.
        /// </summary>
        public static KeyCertification GetKeyCertification(int resume_id, int info_id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_certification_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            db.AddInParameter(command, "info_id", DbType.Int32, info_id);
            KeyCertification keyCertification = new KeyCertification();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        keyCertification.Info_Id = info_id;
                        keyCertification.Resume_Id = resume_id;
                        keyCertification.KeyName = ReaderHelper.GetString(reader, "name");
                        keyCertification.KeyScore = ReaderHelper.GetString(reader, "score");
                        keyCertification.KeyReceiveDate = ReaderHelper.GetString(reader, "receiving_date");
                        // The Other column lands in OtherInfo, matching the member
                        // SaveCertificationInfoKey reads.
                        keyCertification.OtherInfo = ReaderHelper.GetString(reader, "Other");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                LoggerHelper.WriteException(exp);
            }
            return keyCertification;
        }
        /// <summary>
        /// Loads one training entry by resume_id and info_id. All seven key strings, including both
        /// dates and the location, are mapped back.
        /// </summary>
        public static KeyTraining GetKeyTraining(int resume_id, int info_id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_training_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            db.AddInParameter(command, "info_id", DbType.Int32, info_id);
            KeyTraining training = new KeyTraining();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        training.Info_Id = info_id;
                        training.Resume_Id = resume_id;
                        training.KeyArchievedCertification = ReaderHelper.GetString(reader, "archieved_certification");
                        training.KeyCourse = ReaderHelper.GetString(reader, "course");
                        training.KeyEndingDate = ReaderHelper.GetString(reader, "ending_date");
                        training.KeyStartingDate = ReaderHelper.GetString(reader, "starting_date");
                        training.KeyTrainingInstitution = ReaderHelper.GetString(reader, "training_institution");
                        training.KeyTrainingLocation = ReaderHelper.GetString(reader, "training_location");
                        training.KeyOther = ReaderHelper.GetString(reader, "Other");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                LoggerHelper.WriteException(exp);
            }
            return training;
        }
        /// <summary>
        /// Calls the same work-experience procedure as GetKeyWorkExperiences but maps a different
        /// set of columns. It reads achievement, but not company_type or project_experience.
        /// </summary>
        public static KeyWorkExperience GetWorkExperience(int resume_id, int info_id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_work_experience_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            db.AddInParameter(command, "info_id", DbType.Int32, info_id);
            KeyWorkExperience workExp = new KeyWorkExperience();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        workExp.Info_Id = info_id;
                        workExp.Resume_Id = resume_id;
                        // This is the only reader that fills KeyAchievement. Code that round-trips
                        // the achievement key written by SaveWorkExperienceKey needs this method.
                        workExp.KeyAchievement = ReaderHelper.GetString(reader, "achievement");
                        workExp.KeyCompany = ReaderHelper.GetString(reader, "company");
                        workExp.KeyIndustry = ReaderHelper.GetString(reader, "industry");
                        workExp.KeyDirectReport = ReaderHelper.GetString(reader, "direct_report_to");
                        workExp.KeyJobTitle = ReaderHelper.GetString(reader, "job_title");
                        workExp.KeyJobDescription = ReaderHelper.GetString(reader, "job_description");
                        workExp.KeyLocation = ReaderHelper.GetString(reader, "location");
                        workExp.KeyMonthlysalary = ReaderHelper.GetString(reader, "monthly_salary");
                        workExp.KeyNumberOfSubordinate = ReaderHelper.GetString(reader, "number_of_subordinate");
                        workExp.KeyOther = ReaderHelper.GetString(reader, "Other");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                LoggerHelper.WriteException(exp);
            }
            return workExp;
        }
        /// <summary>
        /// Loads the per-section key strings for one resume, the counterpart of SaveResumeKey. It
        /// reads the first row only and returns a default object when there is none.
        /// </summary>
        public static KeyResume GetKeyResume(int resume_id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_key_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            KeyResume keyResume = new KeyResume();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    // With no row, every key string and Resume_Id stay at their defaults, the same
                    // outcome as a caught query failure.
                    if (reader.Read())
                    {
                        keyResume.Resume_Id = resume_id;
                        keyResume.KeyPersonInfo = ReaderHelper.GetString(reader, "person_info");
                        keyResume.KeySkill = ReaderHelper.GetString(reader, "it_skill");
                        keyResume.KeyLanguageSkill = ReaderHelper.GetString(reader, "language_skill");
                        keyResume.KeySelfAssessment = ReaderHelper.GetString(reader, "self_assessment");
                        keyResume.KeyTraining = ReaderHelper.GetString(reader, "training");
                        keyResume.KeyCareerObjective = ReaderHelper.GetString(reader, "career_objective");
                        keyResume.KeyEducation = ReaderHelper.GetString(reader, "education");
                        keyResume.KeyWorkExperience = ReaderHelper.GetString(reader, "work_experience");
                        keyResume.KeyCertification = ReaderHelper.GetString(reader, "certification");
                        keyResume.KeyAddInfo = ReaderHelper.GetString(reader, "addInfo");
                        keyResume.KeyProjectExperience = ReaderHelper.GetString(reader, "project_experience");
                    }
                }
            }
            catch (SqlException SQLexp)
            {
                LoggerHelper.WriteException(SQLexp);
            }
            catch (Exception exp)
            {
                LoggerHelper.WriteException(exp);
            }
            // All eleven section keys written by SaveResumeKey are read back, each through
            // ReaderHelper.GetString.
            return keyResume;
        }
        #endregion KeyResumeSingle
    }
}

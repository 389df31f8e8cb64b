/*
 * Stores parsed resume sections in a configured database through stored procedures, and reads them
 * back into the data-contract models. Most inserts come in pairs: a two-argument form creates the
 * Database and the stored-procedure command, and a four-argument form binds the model's fields as
 * parameters and runs the command. Some inserts exist only in the four-argument form, so their
 * callers build the Database and command themselves. AddRawResumeRecord returns the new record's
 * id, and the section inserts take that value as id and bind it as resume_id, which ties each row
 * to its resume. Failures never throw out of the database calls. Inserts return false, -1 or 0
 * instead, and reads print a console message and return whatever they had built so far. Two
 * helpers join a string array with '|' and split such a string back.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Text;
using Daldezo.ResumeParse.Common.DataContracts;
using Microsoft.Practices.EnterpriseLibrary.Data;

#endregion

namespace Daldezo.ResumeParse.RawResumeData.Dal
{
    /// <summary>
    /// Dal for RawResume table
    /// </summary>
    public sealed class RawResumeDal
    {
        /// <summary>
        /// Connection-string name that every method here passes to DatabaseFactory.CreateDatabase,
        /// so all reads and writes go to the same configured database; the configuration entry must
        /// carry exactly this name.
        /// </summary>
        private static readonly string connectionStringName = "ResumeAnalyseResearch";

        #region GetResumeInfo
            /// <summary>
            /// Query  the resume information.
            /// </summary>
            public static AnalyseRawResume GetResumeInfo(int resume_id)
            {
                AnalyseRawResume model=new AnalyseRawResume();
                return model;
            }
        #endregion

        #region Add Raw Resume

        #region AddResumeOriginal
        /// <summary>
        /// Add Record
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>bool</returns>
        public static bool AddResumeOriginal(FileModel file)
        {
            // A new Database object and a new command are created on every call, so nothing is
            // shared between calls; the command targets the insert procedure whose parameter names
            // the overload below binds.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_original_insert");
            return AddResumeOriginal(file, db, command);
        }

        

        /// <summary>
        /// Binds four FileModel fields to the caller's command and executes it. The result is true
        /// when execution raises no exception and false on any exception. The binding lines sit
        /// outside the try, so a null file throws NullReferenceException to the caller instead of
        /// returning false. Parameters are appended to the command, so pass a command that has not
        /// been used for an earlier insert.
        /// </summary>
        public static bool AddResumeOriginal(FileModel file, Database db, DbCommand command)
        {
            // Resume_Id on the file decides which resume record the original text belongs to;
            // GetFileInfo reads it back by the same resume_id.
            db.AddInParameter(command, "resume_id", DbType.Int32, file.Resume_Id);
            db.AddInParameter(command, "original", DbType.String, file.OriginalText);
            db.AddInParameter(command, "filename", DbType.String, file.FileName);
            db.AddInParameter(command, "filekey", DbType.String, file.FileKey);
            try
            {
                // The affected-row count is ignored, so a procedure run that inserts nothing still
                // yields true.
                db.ExecuteNonQuery(command);
                return true;
            }
            catch (SqlException)
            {
                // SqlException and every other exception give the same false, and the exception
                // detail is dropped.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region AddRawResumeRecord

        /// <summary>
        /// Creates the parent resume row and returns its new id, read from the output parameter
        /// "result". Any exception during execution or while reading that value gives -1, which the
        /// public summary below documents as failure. Like the other four-argument forms, it
        /// appends parameters to the command it is given.
        /// </summary>
        internal static int AddRawResumeRecord(string original, string otherinfo, Database db, DbCommand command)
        {
            
            
            // Both timestamps come from the local clock through two separate DateTime.Now calls,
            // so create_date and update_date can differ by a few ticks.
            db.AddInParameter(command, "create_date", DbType.DateTime, DateTime.Now);
            db.AddInParameter(command, "update_date", DbType.DateTime, DateTime.Now);
            db.AddInParameter(command, "original_text", DbType.String, original);
            db.AddInParameter(command, "other", DbType.String, otherinfo);
            // The procedure has to assign the new id to "result"; 100 is the size passed for that
            // output parameter.
            db.AddOutParameter(command, "result", DbType.Int32, 100);
            try
            {
                db.ExecuteNonQuery(command);
                // This is an unboxing cast. If the procedure leaves "result" as DBNull, or returns
                // a type other than Int32, the cast throws InvalidCastException, and the catch
                // below turns that into -1.
                int id = (int)db.GetParameterValue(command, "result");
                return id;
            }
            catch (SqlException)
            {
                // -1 is the failure value; a successful run returns whatever id the procedure
                // wrote, with no further check here.
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Adds the raw resume record.
        /// </summary>
        /// <param name="original">The original string from raw resume.</param>
        /// <param name="otherinfo">The other information from raw resume file name or url.</param>
        /// <returns>-1 indicates failue, otherwise the id of the new record</returns>
        public static int AddRawResumeRecord(string original, string otherinfo)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resumeInsert");
            // Delegates to the internal overload, which does the binding, execution and id
            // extraction.
            return AddRawResumeRecord(original, otherinfo, db, command);
        }
        #endregion

        #region AddRawResumePersonalInfomation

        /// <summary>
        /// Adds the raw resume personal infomation.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static bool AddRawResumePersonalInfomation(RawPersonalInformation info, int id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_personal_informationInsert");
            // Same split as the other pairs: this method picks the procedure, and the overload
            // binds and executes.
            return AddRawResumePersonalInfomation(info, id, db, command);
        }

        /// <summary>
        /// Writes one personal-information row for resume id. It returns true when execution raises
        /// no exception and false otherwise. A null info throws before the try is reached.
        /// </summary>
        public static bool AddRawResumePersonalInfomation(RawPersonalInformation info, int id, Database db, DbCommand command)
        {
            // The resume link comes from the id argument, not from any id held on info.
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            db.AddInParameter(command, "name", DbType.String, info.Name);
            db.AddInParameter(command, "gender", DbType.String, info.Gender);
            db.AddInParameter(command, "address", DbType.String, info.Address);
            db.AddInParameter(command, "phone", DbType.String, info.Phone);
            db.AddInParameter(command, "alternative_phone", DbType.String, info.AlternativePhone);
            // The parameter is spelled "mariatal", and GetRawPersonalInformation reads the column
            // back under the same spelling, so a rename has to change both places and the
            // procedure.
            db.AddInParameter(command, "mariatal", DbType.String, info.MaritalStatus);
            // DateOfBirth is bound as text with DbType.String, so the date is stored exactly as
            // parsed, with no date conversion.
            db.AddInParameter(command, "birthday", DbType.String, info.DateOfBirth);
            db.AddInParameter(command, "email", DbType.String, info.Email);
            db.AddInParameter(command, "hukou", DbType.String, info.HuKou);
            db.AddInParameter(command, "id_type", DbType.String, info.IDType);
            db.AddInParameter(command, "id_number", DbType.String, info.IDNumber);
            db.AddInParameter(command, "nationality", DbType.String, info.Nationality);
            db.AddInParameter(command, "post_code", DbType.String, info.Postcode);
            // Years of experience are also passed as a string, so nothing here checks that the
            // value is numeric.
            db.AddInParameter(command, "work_years", DbType.String, info.YearsOfWorkExperience);
            db.AddInParameter(command, "other", DbType.String, info.OtherInfo);
            try
            {
                db.ExecuteNonQuery(command);
                return true;
            }
            catch (SqlException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region AddRawCareerIntension

        /// <summary>
        /// Adds the raw career intension.
        /// </summary>
        /// <param name="intension">The intension.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static bool AddRawCareerIntension(RawCareerIntension intension, int id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_career_objectiveInsert");
            // Delegates to the overload that binds the career-objective fields.
            return AddRawCareerIntension(intension,id,db,command);
        }

        /// <summary>
        /// Inserts one career-objective row for resume id. It returns true when no exception is
        /// raised and false when one is.
        /// </summary>
        public static bool AddRawCareerIntension(RawCareerIntension intension, int id, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            // The plural names "industrys", "locations" and "positions" match the columns
            // GetRawCareerIntension reads back.
            db.AddInParameter(command, "industrys", DbType.String, intension.Industry);
            db.AddInParameter(command, "locations", DbType.String, intension.Location);
            db.AddInParameter(command, "positions", DbType.String, intension.Position);
            db.AddInParameter(command, "salary", DbType.String, intension.DesiredSalary);
            db.AddInParameter(command, "salary_currency", DbType.String, intension.DesiredSalaryCurrency);
            db.AddInParameter(command, "employment_type", DbType.String, intension.TypeOfEmployment);
            db.AddInParameter(command, "availability", DbType.String, intension.Availability);
            db.AddInParameter(command, "other", DbType.String, intension.OtherInfo);
            try
            {
                db.ExecuteNonQuery(command);
                return true;
            }
            catch (SqlException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region AddRawEducation
        /// <summary>
        /// Inserts one education row and returns the int that the procedure selects as its first
        /// column, or 0. Both the model's own Id and the resume id are sent, so the procedure
        /// receives both values.
        /// </summary>
        public static int AddRawEducation(RawEducation education, int id, Database db, DbCommand command)
        {
            
            // education.Id is bound as "id" alongside resume_id; with a freshly built model this
            // is whatever default the model holds.
            db.AddInParameter(command, "id", DbType.Int32, education.Id);
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            db.AddInParameter(command, "starting_date", DbType.String, education.StartingDate);
            db.AddInParameter(command, "ending_date", DbType.String, education.EndingDate);
            db.AddInParameter(command, "degree", DbType.String, education.Degree);
            db.AddInParameter(command, "major", DbType.String, education.Major);
            db.AddInParameter(command, "school", DbType.String, education.School);
            db.AddInParameter(command, "other", DbType.String, education.OtherInfo);
            try
            {
                
                int result = 0;
                // ExecuteScalar returns the first column of the first row, or null when the
                // procedure returns no rows.
                object r=db.ExecuteScalar(command);
                if (r != null)
                {
                    // If the scalar is 57, then "57" parses to 57. A DBNull scalar becomes ""
                    // through ToString, TryParse fails and sets result to 0. A non-numeric value
                    // also gives 0.
                    int.TryParse(r.ToString(),out result);
                }
                // So 0 means "no usable id came back", and callers cannot tell that apart from the
                // exception case below.
                return result;
                
            }
            catch (SqlException)
            {
                // Exceptions also give 0, the same value as an empty or unparsable scalar.
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Adds the raw education.
        /// </summary>
        /// <param name="education">The education.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static int AddRawEducation(RawEducation education, int id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_educationInsert");
            // Builds the Database and command for the education insert and delegates.
            return AddRawEducation(education, id, db, command);
        }
        #endregion

        #region AddRawWorkExperience
        /// <summary>
        /// Inserts one work-experience row and returns the selected id or 0, following the same
        /// scalar-to-int path as AddRawEducation. A null experience throws before the try.
        /// </summary>
        public static int AddRawWorkExperience(RawWorkExperience experience, int id, Database db, DbCommand command)
        {
            
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            // The model's own Id is sent as "id" in addition to the resume link.
            db.AddInParameter(command, "id", DbType.Int32, experience.Id);
            db.AddInParameter(command, "achievement", DbType.String, experience.Achievement);
            db.AddInParameter(command, "company", DbType.String, experience.Company);
            db.AddInParameter(command, "industry", DbType.String, experience.Industry);
            db.AddInParameter(command, "company_type", DbType.String, experience.CompanyType);
            db.AddInParameter(command, "direct_report_to", DbType.String, experience.DirectReportTo);
            db.AddInParameter(command, "starting_date", DbType.String, experience.StartingDate);
            db.AddInParameter(command, "ending_date", DbType.String, experience.EndingDate);
            db.AddInParameter(command, "job_title", DbType.String, experience.JobTitle);
            db.AddInParameter(command, "job_description", DbType.String, experience.JobDescription);
            db.AddInParameter(command, "location", DbType.String, experience.Location);
            db.AddInParameter(command, "salary", DbType.String, experience.Salary);
            db.AddInParameter(command, "currency_type", DbType.String, experience.CurrencyType);
            // Subordinates is bound as a string, so a count such as "5" is stored as text.
            db.AddInParameter(command, "number_of_subordinate", DbType.String, experience.Subordinates);
            db.AddInParameter(command, "other", DbType.String, experience.OtherInfo);
            try
            {
                int result = 0;
                // The first column of the first row, or null when there are no rows; both null and
                // DBNull end as 0.
                object r = db.ExecuteScalar(command);
                if (r != null)
                {
                    int.TryParse(r.ToString(), out result);
                }
                return result;
            }
            catch (SqlException)
            {
                // Any exception yields 0, which is indistinguishable from an empty result.
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Adds the raw work experience.
        /// </summary>
        /// <param name="experience">The experience.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        internal static int AddRawWorkExperience(RawWorkExperience experience, int id)
        {
            // This wrapper is internal while the four-argument form is public, so code outside the
            // assembly has to supply its own Database and command for the work-experience insert.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_work_experienceInsert");
            return AddRawWorkExperience(experience,id,db,command);
        }
        #endregion

        #region AddRawAditionalInfomation
        /// <summary>
        /// Writes the additional-information row for resume id. Unlike the other boolean inserts,
        /// it reaches its true return only after the try completes. Any exception returns false
        /// early.
        /// </summary>
        public static bool AddRawAditionalInfomation(RawAdditionalInformation infomation, int id, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            db.AddInParameter(command, "patents", DbType.String, infomation.Patents);
            db.AddInParameter(command, "thesis", DbType.String, infomation.Thesis);
            db.AddInParameter(command, "works", DbType.String, infomation.Works);
            db.AddInParameter(command, "self_assessment", DbType.String, infomation.SelfAssessment);
            db.AddInParameter(command, "hobbies", DbType.String, infomation.Hobbies);
            db.AddInParameter(command, "rewards", DbType.String, infomation.Rewards);
            db.AddInParameter(command, "letter", DbType.String, infomation.Letter);
            db.AddInParameter(command, "other", DbType.String, infomation.OtherInfo);
            try
            {
                // The affected-row count is not examined; a run that raises no exception counts as
                // success.
                db.ExecuteNonQuery(command);
                
            }
            catch (SqlException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            // Reached only when ExecuteNonQuery did not throw.
            return true;
        }

        /// <summary>
        /// Adds the raw aditional infomation.
        /// </summary>
        /// <param name="infomation">The infomation.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static bool AddRawAditionalInfomation(RawAdditionalInformation infomation, int id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_additional_informationInsert");
            // Delegates to the overload that binds the additional-information fields.
            return AddRawAditionalInfomation(infomation, id, db, command);
        }
        #endregion

        #region AddRawCertification
        /// <summary>
        /// Adds the raw certification.
        /// </summary>
        /// <param name="certification">The certification.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static int AddRawCertification(RawCertification certification, int id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_certificationInsert");
            // Delegates to the overload below, which returns the selected id or 0.
            return AddRawCertification(certification,id,db,command);
        }
        /// <summary>
        /// Inserts one certification row and returns the procedure's first selected value parsed as
        /// an int, or 0 when there is no row, the value is DBNull or non-numeric, or an exception
        /// occurs.
        /// </summary>
        public static int AddRawCertification(RawCertification certification, int id, Database db, DbCommand command)
        {
            // Both certification.Id and the resume id are bound, as in the other list-section
            // inserts.
            db.AddInParameter(command, "id", DbType.Int32, certification.Id);
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            db.AddInParameter(command, "receiving_date", DbType.String, certification.ReceivingDate);
            db.AddInParameter(command, "name", DbType.String, certification.Name);
            db.AddInParameter(command, "score", DbType.String, certification.Score);
            db.AddInParameter(command, "other", DbType.String, certification.OtherInfo);
            try
            {
                int result = 0;
                // The same scalar handling as the other list-section inserts: null skips parsing,
                // and DBNull or text fails TryParse, leaving 0.
                object r = db.ExecuteScalar(command);
                if (r != null)
                {
                    int.TryParse(r.ToString(), out result);
                }
                return result;
            }
            catch (SqlException)
            {
                // Any exception gives 0.
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        #endregion

        #region AddRawITSkill
        /// <summary>
        /// Inserts one IT-skill row and returns the selected id or 0. A null itskill throws
        /// NullReferenceException before the try, and parameters are appended to the given command.
        /// </summary>
        public static int AddRawITSkill(RawSkill itskill, int id, Database db, DbCommand command)
        {

            
            // The model's Id goes to the "id" parameter, and the resume link goes to the separate
            // "resume_id" parameter.
            db.AddInParameter(command, "id", DbType.Int32, itskill.Id);
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            db.AddInParameter(command, "experience", DbType.String, itskill.Experience);
            db.AddInParameter(command, "level", DbType.String, itskill.Level);
            db.AddInParameter(command, "skill", DbType.String, itskill.Skill);
            db.AddInParameter(command, "other", DbType.String, itskill.OtherInfo);
            try
            {
                int result = 0;
                // An int-returning scalar, for example 12, parses to 12; an empty or unparsable
                // result stays 0.
                object r = db.ExecuteScalar(command);
                if (r != null)
                {
                    int.TryParse(r.ToString(), out result);
                }
                return result;
            }
            catch (SqlException)
            {
                // Errors collapse to 0, the same as an empty result.
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Adds the raw IT skill.
        /// </summary>
        /// <param name="itskill">The itskill.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static int AddRawITSkill(RawSkill itskill, int id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_it_skillInsert");
            // Builds the Database and command for the IT-skill insert and delegates.
            return AddRawITSkill(itskill, id,db,command);
        }
        #endregion

        #region AddRawTraining
        /// <summary>
        /// Inserts one training row and returns the selected id or 0, using the same scalar parsing
        /// as the other list-section inserts.
        /// </summary>
        public static int AddRawTraining(RawTraining training, int id, Database db, DbCommand command)
        {
            
            db.AddInParameter(command, "id", DbType.Int32, training.Id);
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            // The parameter "archieved_certification" uses the same spelling that GetRawTrainings
            // reads back.
            db.AddInParameter(command, "archieved_certification", DbType.String, training.AchievedCertification);
            db.AddInParameter(command, "course", DbType.String, training.Course);
            db.AddInParameter(command, "starting_date", DbType.String, training.StartingDate);
            db.AddInParameter(command, "ending_date", DbType.String, training.EndingDate);
            db.AddInParameter(command, "training_institution", DbType.String, training.TrainingInstitution);
            db.AddInParameter(command, "training_location", DbType.String, training.TrainingLocation);
            db.AddInParameter(command, "other", DbType.String, training.OtherInfo);
            try
            {
                int result = 0;
                // Null, DBNull or non-numeric results all leave result at 0.
                object r = db.ExecuteScalar(command);
                if (r != null)
                {
                    int.TryParse(r.ToString(), out result);
                }
                return result;
            }
            catch (SqlException)
            {
                // Any exception returns 0.
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Adds the raw training.
        /// </summary>
        /// <param name="training">The traninig.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static int AddRawTraining(RawTraining training,int id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_trainingInsert");
            // Delegates to the four-argument form for the training insert.
            return AddRawTraining(training,id,db,command);
        }
        #endregion

        #region AddRawLanguageSkill
        /// <summary>
        /// Inserts one language-skill row and returns the selected id or 0. Failure and an empty
        /// result both show up as 0.
        /// </summary>
        public static int AddRawLanguageSkill(RawLanguageSkill language, int id, Database db, DbCommand command)
        {

            db.AddInParameter(command, "id", DbType.Int32, language.Id);
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            db.AddInParameter(command, "language", DbType.String, language.Language);
            db.AddInParameter(command, "language_level", DbType.String, language.LanguageLevel);
            db.AddInParameter(command, "oral_level", DbType.String, language.OralLevel);
            db.AddInParameter(command, "other", DbType.String, language.OtherInfo);
            try
            {
                int result = 0;
                // A scalar of 9 becomes "9" and then 9; a null scalar skips parsing and returns
                // the initial 0.
                object r = db.ExecuteScalar(command);
                if (r != null)
                {
                    int.TryParse(r.ToString(), out result);
                }
                return result;
            }
            catch (SqlException)
            {
                // Exceptions are swallowed and reported only as 0.
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Adds the raw language skill.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static int AddRawLanguageSkill(RawLanguageSkill language, int id)
        {
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_language_skillInsert");
            // Builds the Database and command for the language-skill insert and delegates.
            return AddRawLanguageSkill(language, id, db, command);
        }
        #endregion

        #region AddRawProjectExperience
        /// <summary>
        /// Inserts one project-experience row and returns the selected id or 0. This insert has
        /// only the four-argument form, so callers create the Database and the command for the
        /// project insert themselves.
        /// </summary>
        public static int AddRawProjectExperience(RawProjectExperience model, int id, Database db, DbCommand command)
        {

            db.AddInParameter(command, "id", DbType.Int32, model.Id);
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            // WorkExperienceId is bound as an int "work_experience_id"; GetRawProjectExperiences
            // converts the same column back with Convert.ToInt32.
            db.AddInParameter(command, "work_experience_id", DbType.Int32, model.WorkExperienceId);
            db.AddInParameter(command, "starting_date", DbType.String, model.StartingDate);
            db.AddInParameter(command, "ending_date", DbType.String, model.EndingDate);
            db.AddInParameter(command, "project_name", DbType.String, model.ProjectName);
            db.AddInParameter(command, "job_duty", DbType.String, model.JobDuty);
            db.AddInParameter(command, "description", DbType.String, model.Description);
            db.AddInParameter(command, "other", DbType.String, model.OtherInfo);
            try
            {
                int result = 0;
                // The same scalar path as the other list-section inserts: no row, DBNull or
                // non-numeric text all yield 0.
                object r = db.ExecuteScalar(command);
                if (r != null)
                {
                    int.TryParse(r.ToString(), out result);
                }
                return result;
            }
            catch (SqlException)
            {
                // Any exception yields 0.
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        #endregion
        #endregion

        #region Compose String
        /// <summary>
        /// Joins array elements with '|' and returns null for a null or empty array. For example,
        /// ["a","b"] builds "a|b|" and then trims it to "a|b". For [""], it builds "|", which trims
        /// to "".
        /// </summary>
        public static string ComposeString(string[] array)
        {
            // A null array and an empty array both return null, not an empty string.
            if (array == null)
                return null;
            if (array.Length == 0)
                return null;
            string composement = string.Empty;
            foreach (string d in array)
            {
                // Concatenating a null element gives just "|", so nulls become empty segments. For
                // example, ["a",null] becomes "a|".
                composement += d + "|";
            }
            // After at least one element the text always ends with '|', so exactly one trailing
            // separator is removed. A final empty element therefore leaves its own separator:
            // ["a",""] becomes "a|".
            if (composement.EndsWith("|"))
            { 
                composement=composement.Substring(0,composement.Length-1);
            }
            return composement;
        }
        #endregion

        #region Compose stringArray
        /// <summary>
        /// Compose the String[] from a given composement
        /// </summary>
        /// <param name="composement">The composement.</param>
        /// <returns></returns>
        private static string[] ComposeStringArray(string composement)
        {
            // Splits text made by ComposeString back into parts, returning null for null or "".
            // Because ComposeString([""]) gives "", that array comes back as null rather than
            // [""].
            if (string.IsNullOrEmpty(composement))
                return null;
            // Split keeps empty entries, so "a||b" gives ["a","","b"]. An element that itself
            // contained '|' before joining comes back as two or more elements.
            string[] strs = composement.Split('|');
            return strs;
        }
        #endregion

        #region Query
        /// <summary>
        /// Determines whether [is raw resume exists] [the specified id].
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>
        /// 	<c>true</c> if [is raw resume exists] [the specified id]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool RawResumeExists(int id)
        {
            // Reports whether the resume procedure returns any row for id. The row's contents are
            // not read.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resumeGet");
            // This procedure takes "id", not "resume_id" as the section readers do.
            db.AddInParameter(command, "id", DbType.Int32, id);
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    // Only the presence of a first row matters.
                    if (reader.Read())
                    {
                        return true;
                    }
                    else return false;
                }
            }
            catch (SqlException)
            {
                // A database error reads as "does not exist", so callers cannot tell a missing
                // record from a failed query.
                return false;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Gets the raw personal information.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static RawPersonalInformation GetRawPersonalInformation(int id)
        {
            // Reads the personal-information row for resume id. The model is created before the
            // query, so it is always returned: default-valued when no row exists or the query
            // fails, and possibly half-filled if an exception happens while copying columns.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_personal_informationGet");
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            RawPersonalInformation model = new RawPersonalInformation();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    // Only the first row is read; any further rows for the same resume are
                    // ignored.
                    if (reader.Read())
                    {
                        // ResumeId is assigned from the argument only when a row was found, so an
                        // empty result leaves it at its default.
                        model.ResumeId = id;
                        model.Address = ReaderHelper.GetString(reader, "address");
                        model.AlternativePhone = ReaderHelper.GetString(reader, "alternative_phone");
                        model.DateOfBirth = ReaderHelper.GetString(reader, "birthday");
                        model.Email = ReaderHelper.GetString(reader, "email");
                        model.Gender = ReaderHelper.GetString(reader, "gender");
                        model.HuKou = ReaderHelper.GetString(reader, "hukou");
                        model.IDNumber = ReaderHelper.GetString(reader, "id_number");
                        model.IDType = ReaderHelper.GetString(reader, "id_type");
                        model.MaritalStatus = ReaderHelper.GetString(reader, "mariatal");
                        model.Name = ReaderHelper.GetString(reader, "name");
                        model.Nationality = ReaderHelper.GetString(reader, "nationality");
                        model.Phone = ReaderHelper.GetString(reader, "phone");
                        model.Postcode = ReaderHelper.GetString(reader, "post_code");
                        model.YearsOfWorkExperience = ReaderHelper.GetString(reader, "work_years");
                        model.OtherInfo = ReaderHelper.GetString(reader, "OtherInfo");
                    }
                }
            }
            catch (SqlException)
            {
                // The exception is reduced to a console line and not rethrown, so the caller still
                // receives the model.
                Console.WriteLine("read personal infomation failed");
                
            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return model;
        
        }

        /// <summary>
        /// Gets the raw career intension.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static RawCareerIntension GetRawCareerIntension(int id)
        {
            // Reads the career-objective row for resume id into a model that is returned whether
            // or not a row exists. Only the first row is used.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_career_objectiveGet");
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            RawCareerIntension model = new RawCareerIntension();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    // With no row, every property keeps the default of a newly constructed
                    // RawCareerIntension.
                    if (reader.Read())
                    {
                        model.ResumeId = id;
                        model.Availability = ReaderHelper.GetString(reader, "availability");
                        model.Industry = ReaderHelper.GetString(reader, "industrys");
                        model.Location = ReaderHelper.GetString(reader, "locations");
                        model.Position = ReaderHelper.GetString(reader, "positions");
                        model.DesiredSalary = ReaderHelper.GetString(reader, "salary");
                        model.DesiredSalaryCurrency = ReaderHelper.GetString(reader, "salary_currency");
                        model.TypeOfEmployment = ReaderHelper.GetString(reader, "employment_type");
                        model.OtherInfo = ReaderHelper.GetString(reader, "OtherInfo");
                    }
                }
            }
            catch (SqlException)
            {
                // Errors are printed and swallowed; the partly or wholly unfilled model is still
                // returned.
                Console.WriteLine("read personal infomation failed");

            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return model;

        }

        /// <summary>
        /// Gets the raw educations.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static List<RawEducation> GetRawEducations(int id)
        {
            // Collects one RawEducation per row for resume id. The list is never null: it is empty
            // when there are no rows, and it holds the rows read so far if an exception stops the
            // loop.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_educationGet");
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            List<RawEducation> educations = new List<RawEducation>();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        RawEducation education = new RawEducation();
                        // Convert.ToInt32 throws InvalidCastException on a DBNull id, which ends
                        // the loop through the catch below while keeping earlier rows.
                        education.Id = Convert.ToInt32(reader["id"]);
                        education.ResumeId = id;
                        education.Degree = ReaderHelper.GetString(reader, "degree");
                        education.EndingDate = ReaderHelper.GetString(reader, "ending_date");
                        education.StartingDate = ReaderHelper.GetString(reader, "starting_date");
                        education.Major = ReaderHelper.GetString(reader, "major");
                        education.School = ReaderHelper.GetString(reader, "school");
                        education.OtherInfo = ReaderHelper.GetString(reader, "OtherInfo");
                        // Each row gets its own object, so the list entries are independent.
                        educations.Add(education);
                    }
                }
            }
            catch (SqlException)
            {
                // The exception is only printed; the caller cannot tell a partial list from a
                // complete one.
                Console.WriteLine("read personal infomation failed");

            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return educations;

        }

        /// <summary>
        /// Gets the raw project experiences.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static List<RawProjectExperience> GetRawProjectExperiences(int id)
        {
            // Builds the project-experience list for resume id, one entry per row. It returns an
            // empty list on no rows, or a partial list if a row fails conversion or the query
            // fails.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_project_experienceGet");
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            List<RawProjectExperience> projects = new List<RawProjectExperience>();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        RawProjectExperience project = new RawProjectExperience();

                        project.Id = Convert.ToInt32(reader["id"]);
                        project.ResumeId = id;
                        // work_experience_id must be non-null in every row; a DBNull here throws,
                        // which is caught below and stops the read.
                        project.WorkExperienceId = Convert.ToInt32(reader["work_experience_id"]);
                        project.EndingDate = ReaderHelper.GetString(reader, "ending_date");
                        project.StartingDate = ReaderHelper.GetString(reader, "starting_date");
                        project.ProjectName = ReaderHelper.GetString(reader, "project_name");
                        project.JobDuty = ReaderHelper.GetString(reader, "job_duty");
                        project.Description = ReaderHelper.GetString(reader, "description");
                        project.OtherInfo = ReaderHelper.GetString(reader, "OtherInfo");
                        projects.Add(project);
                    }
                }
            }
            catch (SqlException)
            {
                // The console message is the only trace of a failure; the list gathered so far is
                // returned.
                Console.WriteLine("read personal infomation failed");

            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return projects;

        }

        /// <summary>
        /// Gets the raw work experience.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static List<RawWorkExperience> GetRawWorkExperience(int id)
        {
            // Reads every work-experience row for resume id into a list. The same failure rules
            // apply as the other list readers: a DBNull id or a query error ends the read and
            // returns the rows collected so far.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_work_experienceGet");
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            List<RawWorkExperience> resumeExperiences = new List<RawWorkExperience>();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        RawWorkExperience workExperience = new RawWorkExperience();
                        // Id must be convertible to Int32 in every row, or the read stops at that
                        // row.
                        workExperience.Id = Convert.ToInt32(reader["id"]);
                        workExperience.ResumeId = id;
                        workExperience.Achievement = ReaderHelper.GetString(reader, "achievement");
                        workExperience.Company = ReaderHelper.GetString(reader, "company");
                        workExperience.CompanyType = ReaderHelper.GetString(reader, "company_type");
                        workExperience.CurrencyType = ReaderHelper.GetString(reader, "currency_type");
                        workExperience.DirectReportTo = ReaderHelper.GetString(reader, "direct_report_to");
                        workExperience.Industry = ReaderHelper.GetString(reader, "industry");
                        workExperience.JobDescription = ReaderHelper.GetString(reader, "job_description");
                        workExperience.JobTitle = ReaderHelper.GetString(reader, "job_title");
                        workExperience.Location = ReaderHelper.GetString(reader, "location");
                        workExperience.Salary = ReaderHelper.GetString(reader, "salary");
                        workExperience.EndingDate = ReaderHelper.GetString(reader, "ending_date");
                        workExperience.StartingDate = ReaderHelper.GetString(reader, "starting_date");
                        workExperience.Subordinates = ReaderHelper.GetString(reader, "number_of_subordinate");
                        workExperience.OtherInfo = ReaderHelper.GetString(reader, "OtherInfo");
                        resumeExperiences.Add(workExperience);
                    }
                }
            }
            catch (SqlException)
            {
                // Printed and swallowed; the caller still receives a list, never null.
                Console.WriteLine("read personal infomation failed");

            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return resumeExperiences;

        }

        /// <summary>
        /// Gets the raw additional infomation.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static RawAdditionalInformation GetRawAdditionalInfomation(int id)
        {
            // Reads the first additional-information row for resume id into a new model. The model
            // is returned even when no row exists or the query fails, in which case its properties
            // keep their defaults.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_additional_informationGet");
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            RawAdditionalInformation aitionalInformation = new RawAdditionalInformation();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    // Only the first row is copied; further rows are ignored.
                    if (reader.Read())
                    {
                        aitionalInformation.Patents = ReaderHelper.GetString(reader, "patents");
                        aitionalInformation.Thesis = ReaderHelper.GetString(reader, "thesis");
                        aitionalInformation.Works = ReaderHelper.GetString(reader, "works");
                        aitionalInformation.SelfAssessment = ReaderHelper.GetString(reader, "self_assessment");
                        aitionalInformation.Hobbies = ReaderHelper.GetString(reader, "hobbies");
                        aitionalInformation.Rewards = ReaderHelper.GetString(reader, "rewards");
                        aitionalInformation.Letter = ReaderHelper.GetString(reader, "letter");
                        aitionalInformation.OtherInfo = ReaderHelper.GetString(reader, "OtherInfo");
                    }
                }
            }
            catch (SqlException)
            {
                // The exception is only written to the console.
                Console.WriteLine("read personal infomation failed");

            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return aitionalInformation;

        }

        /// <summary>
        /// Gets the raw trainings.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static List<RawTraining> GetRawTrainings(int id)
        {
            // Returns one RawTraining per row for resume id. The list is empty for no rows and
            // partial if conversion or the query fails partway.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_trainingGet");
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            List<RawTraining> trainings = new List<RawTraining>();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        RawTraining training = new RawTraining();
                        // A DBNull id throws here, ending the loop through the catch with the
                        // earlier rows kept.
                        training.Id = Convert.ToInt32(reader["id"]);
                        training.ResumeId = id;
                        training.AchievedCertification = ReaderHelper.GetString(reader, "archieved_certification");
                        training.Course = ReaderHelper.GetString(reader, "course");
                        training.StartingDate = ReaderHelper.GetString(reader, "starting_date");
                        training.EndingDate = ReaderHelper.GetString(reader, "ending_date");
                        training.TrainingInstitution = ReaderHelper.GetString(reader, "training_institution");
                        training.TrainingLocation = ReaderHelper.GetString(reader, "training_location");
                        training.OtherInfo = ReaderHelper.GetString(reader, "OtherInfo");
                        trainings.Add(training);
                    }
                }
            }
            catch (SqlException)
            {
                // The failure is only printed, and the partial list is still returned.
                Console.WriteLine("read personal infomation failed");

            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return trainings;

        }

        /// <summary>
        /// Gets the raw IT skills.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static List<RawSkill> GetRawITSkills(int id)
        {
            // Returns one RawSkill per row for resume id, with the same empty or partial-list
            // behaviour as the other list readers.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_it_skillGet");
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            List<RawSkill> ItSkills = new List<RawSkill>();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        RawSkill skill = new RawSkill();
                        skill.Id = Convert.ToInt32(reader["id"]);
                        skill.ResumeId = id;
                        skill.Experience = ReaderHelper.GetString(reader, "experience");
                        skill.Level = ReaderHelper.GetString(reader, "level");
                        skill.Skill = ReaderHelper.GetString(reader, "skill");
                        // This reader takes OtherInfo from the column named "Other", as
                        // GetRawLanguageSkills does, while most other readers here use
                        // "OtherInfo".
                        skill.OtherInfo = ReaderHelper.GetString(reader, "Other");
                        ItSkills.Add(skill);
                    }
                }
            }
            catch (SqlException)
            {
                // Failures are printed and swallowed, and the list built so far is returned.
                Console.WriteLine("read personal infomation failed");

            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return ItSkills;

        }

        /// <summary>
        /// Gets the raw language skills.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static List<RawLanguageSkill> GetRawLanguageSkills(int id)
        {
            // Returns one RawLanguageSkill per row for resume id. The list is never null; it is
            // empty on no rows and partial if a row or the query fails.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_language_skillGet");
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            List<RawLanguageSkill> languages = new List<RawLanguageSkill>();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        RawLanguageSkill language = new RawLanguageSkill();
                        // A DBNull id stops the read here through the catch below.
                        language.Id = Convert.ToInt32(reader["id"]);
                        language.ResumeId = id;
                        language.Language = ReaderHelper.GetString(reader, "language");
                        language.LanguageLevel = ReaderHelper.GetString(reader, "language_level");
                        language.OralLevel = ReaderHelper.GetString(reader, "oral_level");
                        // OtherInfo is read from the "Other" column, matching the "other"
                        // parameter name used by the language-skill insert.
                        language.OtherInfo = ReaderHelper.GetString(reader, "Other");
                        languages.Add(language);
                    }
                }
            }
            catch (SqlException)
            {
                // The error only reaches the console; the caller gets whatever list was gathered.
                Console.WriteLine("read personal infomation failed");

            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return languages;

        }

        /// <summary>
        /// Gets the raw certifications.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static List<RawCertification> GetRawCertifications(int id)
        {
            // Returns one RawCertification per row for resume id, with the same empty or
            // partial-list rules as the other list readers.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_certificationGet");
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            List<RawCertification> certifications = new List<RawCertification>();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        RawCertification certification = new RawCertification();
                        // A non-convertible or DBNull id throws, which is caught below and ends
                        // the loop.
                        certification.Id = Convert.ToInt32(reader["id"]);
                        certification.ResumeId = id;
                        certification.Name = ReaderHelper.GetString(reader, "name");
                        certification.ReceivingDate = ReaderHelper.GetString(reader, "receiving_date");
                        certification.Score = ReaderHelper.GetString(reader, "score");
                        certification.OtherInfo = ReaderHelper.GetString(reader, "OtherInfo");
                        certifications.Add(certification);
                    }
                }
            }
            catch (SqlException)
            {
                // Printed and swallowed; the list is still returned.
                Console.WriteLine("read personal infomation failed");

            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return certifications;

        }
        /// <summary>
        /// Gets the other infomation.
        /// </summary>
        /// <param name="resume_id">The resume_id.</param>
        /// <returns></returns>
        public static RawOtherInfomation GetOtherInfomation(int resume_id)
        {
            // Fills a single RawOtherInfomation for resume_id. Every row overwrites the same
            // object, so with several rows the result holds the last row's values, and with none
            // it stays default.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_other_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            RawOtherInfomation other = new RawOtherInfomation();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    // This is a loop rather than a single read, and each row replaces the previous
                    // one in the same object.
                    while (reader.Read())
                    {
                        // A DBNull id throws here; the catch keeps whatever an earlier row had
                        // assigned.
                        other.Id = Convert.ToInt32(reader["id"]);
                        other.ResumeId = resume_id;
                        other.OtherKey = ReaderHelper.GetString(reader, "key_other");
                        other.Infomation = ReaderHelper.GetString(reader, "information");
                        other.Puncation = ReaderHelper.GetString(reader, "punctuation");
                    }
                }
            }
            catch (SqlException)
            {
                // Failures are only printed, and the object in its current state is returned.
                Console.WriteLine("read personal infomation failed");

            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return other;
        }

        /// <summary>
        /// Gets the file info.
        /// </summary>
        /// <param name="resume_id">The resume_id.</param>
        /// <returns></returns>
        public static FileModel GetFileInfo(int resume_id)
        {
            // Loads the file name, key and original text stored for resume_id. As in
            // GetOtherInfomation, rows overwrite one object, so the last row wins and zero rows
            // leave a default FileModel.
            Database db = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = db.GetStoredProcCommand("up_t_resume_original_Get");
            db.AddInParameter(command, "resume_id", DbType.Int32, resume_id);
            FileModel file = new FileModel();
            try
            {
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                       
                        // Resume_Id is assigned only when at least one row comes back, so an empty
                        // result leaves it at its default.
                        file.Resume_Id =resume_id;
                        file.FileName = ReaderHelper.GetString(reader, "filename");
                        file.FileKey = ReaderHelper.GetString(reader, "filekey");
                        // The original text is read from the "Original" column, the counterpart of
                        // the "original" parameter that AddResumeOriginal binds.
                        file.OriginalText = ReaderHelper.GetString(reader, "Original");
                    }
                }
            }
            catch (SqlException)
            {
                // Errors are printed and swallowed; the caller still receives a FileModel.
                Console.WriteLine("read personal infomation failed");

            }
            catch (Exception)
            {
                Console.WriteLine("read personal infomation failed");
            }
            return file;
        }
        #endregion

        /// <summary>
        /// Inserts one other-information row for resume id. It has only the four-argument form, so
        /// the caller supplies the Database and the command for the matching procedure. The model's
        /// own id is not bound, only the resume link and three text fields.
        /// </summary>
        public static bool AddRawOtherInfo(RawOtherInfomation model, int id, Database db, DbCommand command)
        {
            db.AddInParameter(command, "resume_id", DbType.Int32, id);
            db.AddInParameter(command, "key_other", DbType.String, model.OtherKey);
            db.AddInParameter(command, "information", DbType.String, model.Infomation);
            db.AddInParameter(command, "punctuation", DbType.String, model.Puncation);
            
            try
            {
                // The affected-row count is ignored; returning true means only that no exception
                // was thrown.
                db.ExecuteNonQuery(command);
                return true;
            }
            catch (SqlException)
            {
                // Any exception, SQL or not, results in false.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

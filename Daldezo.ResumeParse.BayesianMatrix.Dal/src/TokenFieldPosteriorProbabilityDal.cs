/*
 * Stores and reads posterior probabilities keyed by token and field, in the database named by the
 * "BayesianMatrix" connection string. Writes happen in three ways: one pair at a time through a
 * stored procedure, as a loop over a field-to-token dictionary that filters tokens against each
 * field's minimum, or as one bulk copy of a pivoted DataTable into
 * dbo.t_probability_posterior_token_field. Reads return either one field's token probabilities
 * through a stored procedure or every token's full row through a SQLite connection, with values
 * ordered by the caller's field list. Exceptions raised inside each try block are logged and
 * turned into a false result or a partly filled dictionary. GetAllField returns a fixed map from
 * field name to index, and DeleteAllProbability clears the stored probabilities through a stored
 * procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using Garlavik.Logging;
using Daldezo.ResumeParse.Common.FloatingArithmetic;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Configuration;

namespace Daldezo.ResumeParse.BayesianMatrix.Dal
{
    /// <summary>
    /// Holds only static members; the single shared state is the connection string name below.
    /// </summary>
    public sealed class TokenFieldPosteriorProbabilityDal
    {
        /// <summary>
        /// Key of the connection string used by every method except
        /// GetAllTokenFieldPosteriorProbabilityDic, which repeats the same literal. It is passed to
        /// DatabaseFactory and also read directly from ConfigurationManager for the bulk copy.
        /// </summary>
        private static string connectionStringName = "BayesianMatrix";

        /// <summary>
        /// Writes a single token/field probability. The result is true only when the procedure runs
        /// and sets its boolean result output to true.
        /// </summary>
        public static bool SetTokenFieldPosteriorProbability(string token, string field, double probability)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd = database.GetStoredProcCommand("sp_probability_set_token_field_posterior_probablility");

            database.AddInParameter(cmd, "token", DbType.String, token);
            database.AddInParameter(cmd, "fieldname", DbType.String, field);
            // The double-to-decimal conversion runs before the try block, so NaN, infinity or a
            // magnitude beyond decimal's range throws OverflowException to the caller instead of
            // giving false. Values smaller than about 1e-28 become 0.
            database.AddInParameter(cmd, "probability", DbType.Decimal, (decimal)probability);
            database.AddOutParameter(cmd, "result", DbType.Boolean, 100);

            try
            {
                database.ExecuteNonQuery(cmd);

                // GetParameterValue returns an object. If the procedure leaves result as DBNull,
                // this cast throws InvalidCastException, and the general catch turns that into
                // false.
                if (!(bool)database.GetParameterValue(cmd, "result"))
                {
                    return false;
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
                return false;
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pivots a field→token→value dictionary into one row per token, with a leading "token"
        /// column and one double column per field in sorted name order. The token set comes from
        /// the first sorted field only, so tokens found only in other fields are dropped, and any
        /// field missing one of those tokens throws KeyNotFoundException. An empty dictionary
        /// throws at fieldNameList[0]. Example: {Email:{a,b}, Age:{a,b}} gives columns token, Age,
        /// Email and rows a and b. A field named "token" collides with the first column and throws
        /// DuplicateNameException.
        /// </summary>
        private static DataTable GetTable(Dictionary<string, Dictionary<string, ComplexDouble>> dictionary)
        {
            // Sorting fixes the column order. The bulk copy below maps columns by position, so
            // this order must match the destination table.
            IList<string> fieldNameList = new List<string>((from item in dictionary.Keys orderby item select item));
            IList<string> tokenList = new List<string>();

            foreach (string field in dictionary[fieldNameList[0]].Keys)
            {
                tokenList.Add(field);
            }

            DataTable table = new DataTable();

            table.Columns.Add("token", Type.GetType("System.String"));

            foreach (string field in fieldNameList)
            {
                table.Columns.Add(field, Type.GetType("System.Double"));
            }

            foreach (string token in tokenList)
            {
                DataRow row = table.NewRow();
                row["token"] = token;

                foreach (string field in fieldNameList)
                {
                    // The value is looked up by [field][token], the reverse of the row/column
                    // layout, which is what turns field-major input into token rows.
                    row[field] = dictionary[field][token].ToDouble();
                }

                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Bulk-loads the whole nested dictionary in one pass. GetTable runs before the try block,
        /// so its exceptions reach the caller. No ColumnMappings are set, so SqlBulkCopy matches
        /// columns by ordinal position. Rows are only appended; nothing here removes existing rows,
        /// which DeleteAllProbability does separately.
        /// </summary>
        public static bool SetTokenFieldPosteriorProbability2(
            Dictionary<string, Dictionary<string, ComplexDouble>> tokenFieldProbabilityDic)
        {
            DataTable table = GetTable(tokenFieldProbabilityDic);

            string connString = ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString;

            try
            {
                // Opens a plain SqlClient connection, bypassing the Enterprise Library Database,
                // because SqlBulkCopy needs a SqlConnection.
                using (SqlConnection conn = new SqlConnection(connString))
                {
                    conn.Open();
                    using (SqlBulkCopy copy = new SqlBulkCopy(conn))
                    {
                        copy.DestinationTableName = "dbo.t_probability_posterior_token_field";
                        // BulkCopyTimeout is in seconds, so the copy may run up to 3000 seconds
                        // before it times out.
                        copy.BulkCopyTimeout = 3000;
                        copy.WriteToServer(table);
                    }
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
                return false;
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
                return false;
            }

            return true;
            
        }

        /// <summary>
        /// Writes a field→token→probability dictionary row by row. The first field in the
        /// dictionary's enumeration order has every token written. Each later field has only tokens
        /// strictly above that field's minimum (capped at 1) written, after which an update
        /// procedure is called with the minimum. Result outputs are not checked. An exception stops
        /// all remaining work and returns false, and rows already written stay.
        /// </summary>
        public static bool SetTokenFieldPosteriorProbability(Dictionary<string, Dictionary<string, double>> tokenFieldProbabilityDic)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);

            try
            {
                int count = 0;
                foreach (string field in tokenFieldProbabilityDic.Keys)
                {
                    LoggerHelper.WriteInfomation(string.Format("processing field : {0}", field));
                    Dictionary<string, double> keyValuePair = tokenFieldProbabilityDic[field];
                    // The post-increment makes this true only on the first outer key, whichever
                    // key the Dictionary enumerates first.
                    if (count++ == 0)
                    {
                        foreach (string token in keyValuePair.Keys)
                        {
                            DbCommand cmd = database.GetStoredProcCommand("sp_probability_set_token_field_posterior_probablility");

                            database.AddInParameter(cmd, "token", DbType.String, token);
                            database.AddInParameter(cmd, "fieldname", DbType.String, field);
                            database.AddInParameter(cmd, "probability", DbType.Decimal, (decimal)keyValuePair[token]);
                            database.AddOutParameter(cmd, "result", DbType.Boolean, 100);

                            database.ExecuteNonQuery(cmd);
                        }
                    }
                    else
                    {
                        // The threshold starts at 1, so the minimum never exceeds 1. Example:
                        // values {0.2, 0.05, 0.05} give 0.05, so only 0.2 is written. All values ≥
                        // 1 give 1. An empty inner dictionary writes nothing and still calls the
                        // update with 1.
                        double thresold = 1D;
                        foreach (double number in keyValuePair.Values)
                        {
                            thresold = thresold > number ? number : thresold;
                        }

                        foreach (string token in keyValuePair.Keys)
                        {
                            // The comparison is strict, so every token equal to the minimum is
                            // skipped, including ties.
                            if (keyValuePair[token] > thresold)
                            {
                                DbCommand cmd = database.GetStoredProcCommand("sp_probability_set_token_field_posterior_probablility");

                                database.AddInParameter(cmd, "token", DbType.String, token);
                                database.AddInParameter(cmd, "fieldname", DbType.String, field);
                                database.AddInParameter(cmd, "probability", DbType.Decimal, (decimal)keyValuePair[token]);
                                database.AddOutParameter(cmd, "result", DbType.Boolean, 100);

                                database.ExecuteNonQuery(cmd);
                            }
                        }

                        // Runs once per non-first field, after its filtered inserts, sending the
                        // field name, 0 as originprobability and the minimum as probability.
                        DbCommand cmd2 = database.GetStoredProcCommand("sp_probability_update_token_field_posterior_probablility");

                        database.AddInParameter(cmd2, "fieldname", DbType.String, field);
                        database.AddInParameter(cmd2, "originprobability", DbType.String, 0D);
                        database.AddInParameter(cmd2, "probability", DbType.Decimal, (decimal)thresold);
                        database.AddOutParameter(cmd2, "result", DbType.Boolean, 100);

                        database.ExecuteNonQuery(cmd2);
                    }
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
                return false;
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads one field's token probabilities. Each row must have the token string in column 0
        /// and a decimal in column 1. The result output is declared but never read. Errors are
        /// logged and the dictionary built so far is returned, so the result is never null.
        /// </summary>
        public static Dictionary<string, ComplexDouble> GetTokenFieldPosteriorProbabilityDic(string field)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand cmd = database.GetStoredProcCommand("sp_get_token_field_posterior_probability_dic");
            database.AddInParameter(cmd, "fieldname", DbType.String, field);
            database.AddOutParameter(cmd, "result", DbType.Boolean, 100);

            Dictionary<string, ComplexDouble> tokenProbability = new Dictionary<string, ComplexDouble>();

            try
            {
                using (IDataReader reader = database.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // GetDecimal fails for a non-decimal column. A repeated token makes Add
                        // throw ArgumentException, which ends the loop with the rows read before
                        // it.
                        tokenProbability.Add(reader.GetString(0), new ComplexDouble((double)(decimal)reader.GetDecimal(1)));
                    }
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
            }

            return tokenProbability;
        }

        /// <summary>
        /// Loads every token's posterior row through SQLite. For each row it builds an array whose
        /// index i holds the column named allFieldList[i], keyed by the token in column 0. Open
        /// runs outside the try block, so a connection failure reaches the caller. Read errors are
        /// logged and the rows read so far are returned.
        /// </summary>
        public static Dictionary<string, ComplexDouble[]> GetAllTokenFieldPosteriorProbabilityDic(
            List<string> allFieldList)
        {
            SQLiteConnection conn = new SQLiteConnection(ConfigurationManager.ConnectionStrings["BayesianMatrix"].ConnectionString);
            conn.Open();
            SQLiteCommand comm = conn.CreateCommand();
            comm.CommandText = "select * from t_probability_posterior_token_field";

            Dictionary<string, ComplexDouble[]> tokenPostProbability = new Dictionary<string, ComplexDouble[]>();

            try
            {
                using (SQLiteDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Example: allFieldList [Age, Email] makes postProb[0] the Age column and
                        // postProb[1] the Email column. An empty list gives zero-length arrays.
                        ComplexDouble[] postProb = new ComplexDouble[allFieldList.Count];
                        for (int index = 0; index < allFieldList.Count; ++index)
                        {
                            // Each value must come back boxed as decimal. Any other type makes the
                            // unboxing cast throw InvalidCastException, and the general catch
                            // stops reading at that row.
                            postProb[index] = new ComplexDouble((double)(decimal)reader[allFieldList[index]]);
                        }

                        // A repeated token throws on Add and ends reading at that row.
                        tokenPostProbability.Add(reader.GetString(0), postProb);
                    }
                }
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
            }
            finally
            {
                // Runs on both success and failure, so the connection is released after any read
                // error.
                conn.Close();
                conn.Dispose();
            }

            return tokenPostProbability;
        }

        /// <summary>
        /// Builds a new dictionary on every call, so callers can change their copy freely. It maps
        /// 170 field names to indices 0 through 169 in the listed order.
        /// </summary>
        public static Dictionary<string, int> GetAllField()
        {
            return new Dictionary<string, int>
            {
                {"AchievedCertification", 0},
                {"Achievement", 1},
                {"AdditionalInformationKeyOther", 2},
                {"AdditionalInformationOtherInfo", 3},
                {"Address", 4},
                {"Age", 5},
                {"AppliedPositionOther", 6},
                {"Availability", 7},
                {"CareerIntensionKeyOther", 8},
                {"CareerIntensionOtherInfo", 9},
                {"CertificationKeyName", 10},
                {"CertificationKeyOtherInfo", 11},
                {"CertificationName", 12},
                {"CertificationOtherInfo", 13},
                {"Company", 14},
                {"CompanyType", 15},
                {"Course", 16},
                {"Currency", 17},
                {"CurrentJobOther", 18},
                {"Date", 19},
                {"Degree", 20},
                {"Description", 21},
                {"EducationKeyOther", 22},
                {"EducationOtherInfo", 23},
                {"Email", 24},
                {"Experience", 25},
                {"Gender", 26},
                {"Height", 27},
                {"Hobbies", 28},
                {"HomePage", 29},
                {"HousingRequirement", 30},
                {"HuKou", 31},
                {"IDNumber", 32},
                {"IDType", 33},
                {"IMAccount", 34},
                {"Industry", 35},
                {"ITSkillKeyOther", 36},
                {"ITSkillOtherInfo", 37},
                {"JobDescription", 38},
                {"JobDuty", 39},
                {"JobTitle", 40},
                {"KeyAchievement", 41},
                {"KeyAddInfo", 42},
                {"KeyAddress", 43},
                {"KeyAge", 44},
                {"KeyAppliedCompany", 45},
                {"KeyAppliedDate", 46},
                {"KeyAppliedPositionTitle", 47},
                {"KeyAppliedPostionOther", 48},
                {"KeyArchievedCertification", 49},
                {"KeyBirthday", 50},
                {"KeyCareerObjective", 51},
                {"KeyCertification", 52},
                {"KeyCompany", 53},
                {"KeyCompanyType", 54},
                {"KeyContactInfo", 55},
                {"KeyCourse", 56},
                {"KeyCurrentCompany", 57},
                {"KeyCurrentIndustry", 58},
                {"KeyCurrentJobOther", 59},
                {"KeyCurrentJobStartDate", 60},
                {"KeyCurrentSalary", 61},
                {"KeyCurrentTitle", 62},
                {"KeyCurrentWorkInfo", 63},
                {"KeyDate", 64},
                {"KeyDegree", 65},
                {"KeyDescription", 66},
                {"KeyDesiredAvailability", 67},
                {"KeyDesiredIndustry", 68},
                {"KeyDesiredLocation", 69},
                {"KeyDesiredPosition", 70},
                {"KeyDesiredSalary", 71},
                {"KeyDesiredSalaryCurrency", 72},
                {"KeyDesiredTypeOfEmployment", 73},
                {"KeyDirectReport", 74},
                {"KeyEducation", 75},
                {"KeyEmail", 76},
                {"KeyExperience", 77},
                {"KeyGender", 78},
                {"KeyHeight", 79},
                {"KeyHighestEducation", 80},
                {"KeyHobbies", 81},
                {"KeyHoKou", 82},
                {"KeyHomePage", 83},
                {"KeyHousingRequirement", 84},
                {"KeyIDNumber", 85},
                {"KeyIDType", 86},
                {"KeyIMAccount", 87},
                {"KeyIndustry", 88},
                {"KeyInternExperience", 89},
                {"KeyJobDescription", 90},
                {"KeyJobDuty", 91},
                {"KeyJobTitle", 92},
                {"KeyLanguage", 93},
                {"KeyLanguageLevel", 94},
                {"KeyLanguageSkill", 95},
                {"KeyLetter", 96},
                {"KeyLevel", 97},
                {"KeyLocation", 98},
                {"KeyMajor", 99},
                {"KeyMariage", 100},
                {"KeyMonthlysalary", 101},
                {"KeyNation", 102},
                {"KeyNationality", 103},
                {"KeyNumberOfSubordinate", 104},
                {"KeyOralLevel", 105},
                {"KeyOther", 106},
                {"KeyPatents", 107},
                {"KeyPersonInfo", 108},
                {"KeyPhone", 109},
                {"KeyPoliticalStatus", 110},
                {"KeyPostCode", 111},
                {"KeyProjectExperience", 112},
                {"KeyProjectName", 113},
                {"KeyReceiveDate", 114},
                {"KeyRewards", 115},
                {"KeySchool", 116},
                {"KeyScore", 117},
                {"KeySelfAssessment", 118},
                {"KeySkill", 119},
                {"KeySkillName", 120},
                {"KeyThesis", 121},
                {"KeyTraining", 122},
                {"KeyTrainingInstitution", 123},
                {"KeyTrainingLocation", 124},
                {"KeyWorkExperience", 125},
                {"KeyWorks", 126},
                {"KeyWorkYears", 127},
                {"Language", 128},
                {"LanguageLevel", 129},
                {"LanguageSkillKeyOther", 130},
                {"LanguageSkillOtherInfo", 131},
                {"Letter", 132},
                {"Level", 133},
                {"Location", 134},
                {"Major", 135},
                {"MaritalStatus", 136},
                {"Name", 137},
                {"Nation", 138},
                {"Nationality", 139},
                {"OralLevel", 140},
                {"OtherInformation", 141},
                {"OtherKey", 142},
                {"Patents", 143},
                {"PersonalInformationKeyName", 144},
                {"PersonalInformationKeyOther", 145},
                {"PersonalInformationOtherInfo", 146},
                {"Phone", 147},
                {"PoliticalStatus", 148},
                {"Postcode", 149},
                {"ProjectExperienceKeyOther", 150},
                {"ProjectExperienceOtherInfo", 151},
                {"ProjectName", 152},
                {"ResumeOtherInfo", 153},
                {"Rewards", 154},
                {"Salary", 155},
                {"School", 156},
                {"Score", 157},
                {"SelfAssessment", 158},
                {"Skill", 159},
                {"Subordinates", 160},
                {"Thesis", 161},
                {"TrainingInstitution", 162},
                {"TrainingKeyOther", 163},
                {"TrainingOtherInfo", 164},
                {"TypeOfEmployment", 165},
                {"WorkExperienceKeyOther", 166},
                {"WorkExperienceOtherInfo", 167},
                {"Works", 168},
                {"YearsOfWorkExperience", 169}};
        }

        /// <summary>
        /// Calls the delete procedure with no parameters. It returns true once the call completes
        /// without an exception and does not inspect any procedure result. Failures are logged and
        /// give false.
        /// </summary>
        public static bool DeleteAllProbability()
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand comm = database.GetStoredProcCommand("sp_probability_delete_field_token_posterior_probability");

            try
            {
                database.ExecuteNonQuery(comm);
                return true;
            }
            catch (SqlException ex)
            {
                LoggerHelper.WriteException(ex);
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
            }

            return false;
        }
    }
}

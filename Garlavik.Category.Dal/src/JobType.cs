/*
 * Loads every job type from t_job_type through the DatabaseHelper database and maps each row's id,
 * name and English name by position into a Model.JobType.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;

using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    /// <summary>
    /// 职位类型
    /// </summary>
    public static class JobType
    {


        /// <summary>
        /// 获取职位类型列表
        /// </summary>
        public static IEnumerable<Model.JobType> GetJobTypes()
        {
            var jobTypes = new List<Model.JobType>();

            // No filter or ORDER BY is applied, so the list follows whatever order the database
            // returns.
            using (var reader = DatabaseHelper.GetDatabase().ExecuteReader(CommandType.Text, "SELECT id,name,name_en FROM t_job_type"))
            {
                while (reader.Read())
                {
                    var e = new Model.JobType
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                    };

                    jobTypes.Add(e);
                }
            }

            return jobTypes;
        }

     } // Class
} // Namespace

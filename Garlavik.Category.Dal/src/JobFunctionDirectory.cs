/*
 * Builds the job function directory listing. Each directory row becomes a
 * Model.JobFunctionDirectory, and its JobFunctions are filled by GetJobFunctionDirectory with the
 * job function ids linked to that directory. Both methods use the Database from DatabaseHelper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    /// <summary>
    /// 职能目录
    /// </summary>
    public static class JobFunctionDirectory
    {
        public static IEnumerable<Model.JobFunctionDirectory> GetJobFunctionDirectoryListing()
        {
            var jobFunctionDirectories = new List<Model.JobFunctionDirectory>();

            using (var reader = DatabaseHelper.GetDatabase().ExecuteReader(CommandType.Text, "SELECT id,name,name_en FROM t_job_function_directory_listing"))
            {
                while (reader.Read())
                {
                    var directory = new Model.JobFunctionDirectory
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                    };

                    // One extra query runs per directory while the outer reader is still open, so
                    // n directories issue n + 1 queries; three directories mean four.
                    directory.JobFunctions =  GetJobFunctionDirectory(directory.Id);

                    jobFunctionDirectories.Add(directory);
                }
            }

            return jobFunctionDirectories;
        }

        /// <summary>
        /// 获取目录下的职能
        /// </summary>
        /// <param name="directoryId">目录子</param>
        public static IEnumerable<int> GetJobFunctionDirectory(int directoryId)
        {
            var items = new List<int>();

            var db = DatabaseHelper.GetDatabase();

            var cmd = db.GetSqlStringCommand(
                @"SELECT job_function_id FROM t_job_function_directory d WHERE d.directory_id=@directory_id");

            db.AddInParameter(cmd, "directory_id", DbType.Int32, directoryId);

            using (var reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // Only the ids are returned, not JobFunction objects; a directory with no
                    // links yields an empty list.
                    items.Add( reader.GetInt32(0));
                }
            }

            return items;
        }
    }
}

/*
 * Loads the written foreign-language grades by running the p_icam_resume_written stored procedure
 * and mapping each row to a Model.ForeignWritten.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;

using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    /// <summary>
    /// 外语水平（笔试）
    /// </summary>
    public static class ForeignWritten
    {
        public static IEnumerable<Model.ForeignWritten> GetOralGrades()
        {

            var foreignWrittens = new List<Model.ForeignWritten>();

            // The database is named directly here rather than resolved by DatabaseHelper, so the
            // categoryDbName setting does not affect it.
            using (var reader = DatabaseFactory.CreateDatabase("GarlavikAtsCommon").ExecuteReader(CommandType.StoredProcedure, "p_icam_resume_written"))
            {
                while (reader.Read())
                {
                    // The first three result columns are read by position as id, name and English
                    // name.
                    var category = new Model.ForeignWritten
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                    };

                    foreignWrittens.Add(category);
                }
            }

            return foreignWrittens;
        }

     } // Class
} // Namespace

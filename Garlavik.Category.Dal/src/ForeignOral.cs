/*
 * Loads the oral foreign-language grades by running the p_icam_resume_oral stored procedure and
 * mapping each row to a Model.ForeignOral.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;

using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    /// <summary>
    /// 外语口语
    /// </summary>
    public static class ForeignOral
    {
        public static IEnumerable<Model.ForeignOral> GetOralGrades()
        {

            var foreignWrittens = new List<Model.ForeignOral>();

            // The database is named directly here rather than resolved by DatabaseHelper, so the
            // categoryDbName setting does not affect it.
            using (var reader = DatabaseFactory.CreateDatabase("GarlavikAtsCommon").ExecuteReader(CommandType.StoredProcedure, "p_icam_resume_oral"))
            {
                while (reader.Read())
                {
                    var category = new Model.ForeignOral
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

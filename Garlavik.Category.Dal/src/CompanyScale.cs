/*
 * Loads every row of t_company_scale into CompanyScale model objects, using one SQLite connection
 * that is opened and disposed within the call. All rows are copied into a list before the using
 * blocks close the reader and connection, so the caller gets a finished collection that needs no
 * open connection; an empty table yields an empty list, not null.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Configuration;
using Garlavik.Category.Model;
namespace Garlavik.Category.Dal
{
    /// <summary>
    /// Reads company size bands from the "GarlavikCategory" SQLite database, each with a lower and
    /// upper bound.
    /// </summary>
    public static class CompanyScale
    {
        public static IEnumerable<Category.Model.CompanyScale> GetCompanyScales()
        {
            List<Category.Model.CompanyScale> list = new List<Category.Model.CompanyScale>();
            using (SQLiteConnection conn = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString))
            {
                conn.Open();
                SQLiteCommand command = conn.CreateCommand();
                // The initializer below reads these columns by position (id 0, name 1, name_en 2,
                // lower 3, upper 4), so this select order must stay in step with the ordinals.
                // With no ORDER BY, row order is whatever SQLite returns.
                command.CommandText = @"SELECT id,name,name_en,scalar_lower,scalar_upper FROM t_company_scale";
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A NULL in any column makes its typed getter throw, which ends the whole
                        // call instead of skipping the row.
                        Category.Model.CompanyScale item = new Category.Model.CompanyScale
                                                {
                                                    Id = reader.GetInt32(0),
                                                    Name = reader.GetString(1),
                                                    NameEn = reader.GetString(2),
                                                    ScalarLower = reader.GetInt32(3),
                                                    ScalarUpper = reader.GetInt32(4)
                                                };
                        list.Add(item);
                    }
                }
            }
            return list;
        }
    }
}

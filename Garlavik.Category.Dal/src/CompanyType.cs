using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SQLite;
using System.Configuration;
using Garlavik.Category.Model;
namespace Garlavik.Category.Dal
{
    /// <summary>
    /// Reads the company type list straight through System.Data.SQLite, using the
    /// "GarlavikCategory" connection string from the application config.
    /// </summary>
    public static class CompanyType
    {

        public static IEnumerable<Category.Model.CompanyType> GetCompanyTypes()
        {
            List<Category.Model.CompanyType> list = new List<Category.Model.CompanyType>();
            // A missing "GarlavikCategory" entry makes the indexer return null, so this line
            // throws before any connection is opened.
            using (SQLiteConnection conn = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString))
            {
                conn.Open();
                SQLiteCommand command = conn.CreateCommand();
                command.CommandText = @"SELECT id,name,name_en FROM t_company_type";
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // GetString throws on a NULL column, so every row needs a non-null name
                        // and name_en.
                        Category.Model.CompanyType item = new Category.Model.CompanyType
                                               {
                                                   Id = reader.GetInt32(0),
                                                   Name = reader.GetString(1),
                                                   NameEn = reader.GetString(2),
                                               };
                        list.Add(item);
                    }
                }
            }
            // Rows come back in whatever order SQLite returns them, since the query has no ORDER
            // BY.
            return list;
        }

    }
}

/*
 * Loads every row of t_currency into Currency model objects over a connection that is opened and
 * disposed within a single call. All rows are buffered into a list before the connection closes,
 * so callers can enumerate the result afterwards without the database; no rows give an empty list,
 * not null.
 */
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
    /// Reads currencies with their code and sign from the "GarlavikCategory" SQLite database.
    /// </summary>
    public static class Currency
    {
        public static IEnumerable<Category.Model.Currency> GetCurrencies()
        {
            List<Category.Model.Currency> list = new List<Category.Model.Currency>();
            using (SQLiteConnection conn = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString))
            {
                conn.Open();
                SQLiteCommand command = conn.CreateCommand();
                // The initializer reads these five columns by ordinal, with code at 3 and sign at
                // 4, so reordering this select list would shift values into the wrong properties.
                command.CommandText = @"SELECT id,name,name_en,code,sign FROM t_currency";
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // GetString throws on a NULL code or sign, so one such row fails the whole
                        // call.
                        Category.Model.Currency item = new Category.Model.Currency
                                          {
                                              Id = reader.GetInt32(0),
                                              Name = reader.GetString(1),
                                              NameEn = reader.GetString(2),
                                              Code = reader.GetString(3),
                                              Sign = reader.GetString(4),
                                          };
                        list.Add(item);
                    }
                }
            }
            return list;
        }
    }
}

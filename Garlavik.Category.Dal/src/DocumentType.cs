/*
 * Turns each row of t_document_type into a DocumentType model holding its id and both names. The
 * method builds the full list while the reader and connection are open, then returns it after both
 * using blocks have closed them; a missing connection string entry fails at the constructor,
 * before any query runs.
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
    /// Reads document types from the "GarlavikCategory" SQLite database, opening and closing a
    /// connection on each call.
    /// </summary>
    public static class DocumentType
    {
        public static IEnumerable<Category.Model.DocumentType> GetDocumentTypes()
        {
            List<Category.Model.DocumentType> list = new List<Category.Model.DocumentType>();
            using (SQLiteConnection conn = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString))
            {
                conn.Open();
                SQLiteCommand command = conn.CreateCommand();
                // Ordinals 0 to 2 below map to id, name and name_en in this order, and with no
                // ORDER BY the list keeps whatever order SQLite returns.
                command.CommandText = @"SELECT id,name,name_en FROM t_document_type";
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Category.Model.DocumentType item = new Category.Model.DocumentType
                                                {
                                                    Id = reader.GetInt32(0),
                                                    Name = reader.GetString(1),
                                                    NameEn = reader.GetString(2),
                                                };
                        list.Add(item);
                    }
                }
            }
            return list;
        }
    }
}

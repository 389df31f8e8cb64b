/*
 * Copies each row of t_entry_time into an EntryTime model with its id and two names, following the
 * same open, read, buffer and close steps as the other SQLite readers. Because the list is
 * complete before the connection is disposed, the returned sequence can be enumerated any number
 * of times without touching the database again.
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
    /// Reads start-date options from the "GarlavikCategory" SQLite database, opening a new
    /// connection on each call.
    /// </summary>
    public static class EntryTime
    {
        public static IEnumerable<Category.Model.EntryTime> GetEntryTimes()
        {
            List<Category.Model.EntryTime> list = new List<Category.Model.EntryTime>();
            using (SQLiteConnection conn = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString))
            {
                conn.Open();
                SQLiteCommand command = conn.CreateCommand();
                command.CommandText = @"SELECT id,name,name_en FROM t_entry_time";
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Name and name_en are read with GetString, so a NULL in either column
                        // throws and no partial list is returned.
                        Category.Model.EntryTime item = new Category.Model.EntryTime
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

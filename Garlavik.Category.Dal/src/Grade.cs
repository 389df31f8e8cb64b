/*
 * Loads every row of the grade table into a fresh list of Model.Grade per call, with a SQLite
 * connection opened and disposed inside the method, so calls share no state.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    /// <summary>
    /// Reads grades straight from SQLite using the fixed connection string name.
    /// </summary>
    public static class Grade
    {
        /// <summary>
        /// 获取级别列表
        /// </summary>
        public static IEnumerable<Model.Grade> GetGrades()
        {
            var grades = new List<Model.Grade>();

            // Disposing the connection in the using block releases it even if opening or reading
            // throws.
            using (var connection = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "SELECT id,name,name_en FROM t_grade";

                // All rows are copied into the list before the reader and the connection are
                // closed.
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns by position; a NULL name_en makes GetString throw.
                        var e = new Model.Grade
                        {
                            Id = reader.GetInt32(0),
                            Name = reader.GetString(1),
                            NameEn = reader.GetString(2),
                        };

                        grades.Add(e);
                    }
                }
            }

            // With no rows the result is an empty list rather than null.
            return grades;
        }

      } // Class
} // Namespace

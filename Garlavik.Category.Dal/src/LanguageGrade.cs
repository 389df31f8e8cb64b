/*
 * Reads every language grade together with the id of the language it belongs to, going through the
 * Database returned by DatabaseHelper.GetDatabase instead of a hand-built SQLite connection. Rows
 * are copied into a list while the reader is open, and the using block disposes the reader before
 * the list is returned.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Garlavik.Category.Model;
namespace Garlavik.Category.Dal
{
    public static class LanguageGrade
    {
        public static IEnumerable<Category.Model.LanguageGrade> GetLanguageGrades()
        {
            List<Category.Model.LanguageGrade> list = new List<Category.Model.LanguageGrade>();
            // language_id is selected second, so it sits at ordinal 1 and pushes name and name_en
            // to ordinals 2 and 3.
            using (IDataReader reader = DatabaseHelper.GetDatabase().ExecuteReader(CommandType.Text, @"SELECT id,language_id,name,name_en FROM t_language_grade"))
            {
                while (reader.Read())
                {
                    Category.Model.LanguageGrade item = new Category.Model.LanguageGrade
                                                            {
                                                                Id = reader.GetInt32(0),
                                                                LanguageId = reader.GetInt32(1),
                                                                Name = reader.GetString(2),
                                                                NameEn = reader.GetString(3),
                                                            };
                    list.Add(item);
                }
            }
            return list;
        }
    }
}

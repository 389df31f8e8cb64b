/*
 * Loads all languages from t_language through the DatabaseHelper database as Model.Language
 * objects.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    /// <summary>
    /// 语言
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// 获取语言类型
        /// </summary>
        public static IEnumerable<Model.Language> GetLanguages()
        {
            var languages = new List<Model.Language>();

            // SELECT * means the ordinals below assume the table's first three columns are id,
            // name and English name in that order; any further columns are ignored.
            using (var reader = DatabaseHelper.GetDatabase().ExecuteReader(CommandType.Text, "SELECT * FROM t_language"))
            {
                while (reader.Read())
                {
                    var language = new Model.Language
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                    };

                    languages.Add(language);
                }
            }
            return languages;
        }

 
    }
}

using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using Garlavik.Category.Model;
namespace Garlavik.Category.Dal
{
    /// <summary>
    /// Reads spoken-language levels from the "GarlavikAtsCommon" database through the Enterprise
    /// Library factory, a different source from the other lists.
    /// </summary>
    public static class OralGrade
    {
        public static IEnumerable<Category.Model.OralGrade> GetOralGrades()
        {
            List<Category.Model.OralGrade> list = new List<Category.Model.OralGrade>();
            // CreateDatabase throws if no "GarlavikAtsCommon" connection is configured.
            using (IDataReader reader = DatabaseFactory.CreateDatabase("GarlavikAtsCommon").ExecuteReader(CommandType.Text, @"SELECT id,name,name_en FROM t_OralGrade"))
            {
                while (reader.Read())
                {
                    // A NULL name or name_en makes GetString throw and ends the read.
                    Category.Model.OralGrade item = new Category.Model.OralGrade
                                         {
                                             Id = reader.GetInt32(0),
                                             Name = reader.GetString(1),
                                             NameEn = reader.GetString(2),
                                         };
                    list.Add(item);
                }
            }
            return list;
        }
    }
}

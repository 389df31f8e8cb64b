/*
 * Loads all skills from t_skill on a database named directly rather than through DatabaseHelper,
 * and maps each to a Model.Skill.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    /// <summary>
    /// 技能分类
    /// </summary>
    public static class Skill
    {


        /// <summary>
        /// 获取技能列表
        /// </summary>
        public static IEnumerable<Model.Skill> GetSkills()
        {
            var skills = new List<Model.Skill>();

            using (var reader = DatabaseFactory.CreateDatabase("GarlavikAtsCommon").ExecuteReader(CommandType.Text, "SELECT id,name FROM t_skill"))
            {
                while (reader.Read())
                {
                    // The query returns only id and name, so NameEn is filled from the same column
                    // at position 1 and always equals Name.
                    var e = new Model.Skill
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(1),
                    };

                    skills.Add(e);
                }
            }

            return skills;
        }

 
    }
}

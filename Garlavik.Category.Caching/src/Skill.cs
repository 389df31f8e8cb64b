/*
 * Keeps skills from Dal.Skill in a dictionary that can be looked up by Id or by Name. The
 * dictionary is built on the first read and the same instance serves every later read. This class
 * has its own lock.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 技能缓存
    /// </summary>
    public static class Skill
    {
        private static readonly object _LockMe = new object();
        #region 技能缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.Skill> _SkillDictionary;

        /// <summary>
        /// 技能缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.Skill> SkillDictionary
        {
            get
            {
                if (_SkillDictionary == null)
                {
                    // Threads that found no cache wait here. Re-testing the field means only the
                    // first of them calls GetSkills. A load that throws leaves the field null, so
                    // the next access tries again.
                    lock (_LockMe)
                    {
                        if (_SkillDictionary == null)
                        {
                            _SkillDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.Skill>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.Skill.GetSkills()
                                );
                        }
                    }
                }
                return _SkillDictionary;
            }
        }

        #endregion
    }
}

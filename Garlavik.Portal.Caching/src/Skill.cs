/*
 * Holds the whole skill list from the data layer in one static dictionary indexed by Id and by
 * Name. It is built on the first read and then kept, since nothing else assigns the field.
 */
namespace Garlavik.Portal.Caching
{
    using Garlavik.Collections;
    using Garlavik.Portal.DAL;

    /// <summary>
    /// 技能管理器。
    /// </summary>
    public static class Skill
    {
        private static DoubleKeyDictionary<int, string, Garlavik.Portal.Model.Skill> _SkillDictionary;
        private static readonly object _LockMe = new object();

        /// <summary>
        /// 获取所有技能信息。
        /// </summary>
        public static DoubleKeyDictionary<int, string, Garlavik.Portal.Model.Skill> SkillDictionary
        {
            get
            {
                if (_SkillDictionary == null)
                {
                    // The lock with a repeated null test lets only one caller run GetList; threads
                    // arriving after the load never take the lock.
                    lock (_LockMe)
                    {
                        if (_SkillDictionary == null)
                        {
                            _SkillDictionary = new DoubleKeyDictionary<int, string, Garlavik.Portal.Model.Skill>
                                (
                                t => t.Id,
                                t => t.Name,
                                new Garlavik.Portal.DAL.Skill().GetList()
                                );
                        }
                    }
                }

                return _SkillDictionary;
            }
        }
    }
}

/*
 * Lazily loads every oral grade from the data layer into one process-wide dictionary keyed both by
 * Id and by Name. Every later caller gets that same instance.
 */
namespace Garlavik.Portal.Caching
{
    using Garlavik.Collections;
    using Garlavik.Portal.DAL;

    /// <summary>
    /// 口语等级管理器。
    /// </summary>
    public static class OralGrade 
    {
        private static DoubleKeyDictionary<int, string, Garlavik.Portal.Model.OralGrade> _OralGradeDictionary;
        private static readonly object _LockMe = new object();

        /// <summary>
        /// 获取所有的口语等级。
        /// </summary>
        public static DoubleKeyDictionary<int, string, Garlavik.Portal.Model.OralGrade> OralGradeDictionary
        {
            get
            {
                if (_OralGradeDictionary == null)
                {
                    // Double-checked: the outer test skips the lock once loaded, and the inner
                    // test stops a thread that waited on the lock from loading the list a second
                    // time.
                    lock (_LockMe)
                    {
                        if (_OralGradeDictionary == null)
                        {
                            _OralGradeDictionary = new DoubleKeyDictionary<int, string, Garlavik.Portal.Model.OralGrade>
                                (
                                t => t.Id,
                                t => t.Name,
                                new Garlavik.Portal.DAL.OralGrade().GetList()
                                );
                        }
                    }
                }

                return _OralGradeDictionary;
            }
        }
    }
}

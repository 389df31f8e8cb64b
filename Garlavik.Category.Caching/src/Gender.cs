/*
 * Holds the gender entries, built in code instead of being loaded from the data layer, in a
 * dictionary reachable by Id or by Name. The dictionary is created on the first read and the same
 * instance is returned afterwards.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 性别缓存
    /// </summary>
    public static class Gender
    {
        private static readonly object _LockMe = new object();
        #region 性别缓存，双键映射表：Id,Name

        /// <summary>
        /// The field is marked volatile so that a thread reading it outside the lock sees the fully
        /// built dictionary once the assignment has happened.
        /// </summary>
        private static volatile Collections.DoubleKeyDictionary<int, string, Category.Model.Gender> _GenderDictionary;

        /// <summary>
        /// 性别缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.Gender> GenderDictionary
        {
            get
            {
                if (_GenderDictionary == null)
                {
                    lock (_LockMe)
                    {
                        if (_GenderDictionary == null)
                        {
                            // The dictionary is filled in a local variable and published to the
                            // field only after both Adds have run. A reader passing the unlocked
                            // check therefore never gets a dictionary that is only partly filled.
                            var genders = new Collections.DoubleKeyDictionary<int, string, Category.Model.Gender>(
                                g => g.Id,
                                g=>g.Name
                                );
                            // Id 1 maps to 男/Male and Id 2 to 女/Female. Name is the second key, so
                            // lookups by name take the Chinese text, not NameEn.
                            genders.Add(new Category.Model.Gender { Id = 1, Name = "男", NameEn = "Male" });
                            genders.Add(new Category.Model.Gender { Id = 2, Name = "女", NameEn = "Female" });
                            _GenderDictionary = genders;
                        }
                    }
                }
                return _GenderDictionary;
            }
        }

        #endregion
    }
}

/*
 * Looks up a category model by its integer key, in either a DoubleKeyDictionary or a plain
 * Dictionary, and returns its Name or, when asked, its NameEn. A key that is not present gives
 * string.Empty rather than an error. The two-argument overloads pass false, so they return Name.
 */
using System.Collections.Generic;
using Garlavik.Collections;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching.Extensions
{
    public static class CategoryDictionaryExtensions
    {
        public static string GetCategoryName<T>(this DoubleKeyDictionary<int, string, T> doubleKeyDictionary, int key) where T : BaseModel
        {
            return GetCategoryName<T>(doubleKeyDictionary, key, false);
        }

        public static string GetCategoryName<T>(this DoubleKeyDictionary<int, string, T> doubleKeyDictionary, int key, bool englishName) where T : BaseModel
        {
            // The key is checked first so that an absent key goes to the string.Empty return below
            // instead of reaching the indexer.
            if (doubleKeyDictionary.Contains(key))
            {
                T item = doubleKeyDictionary[key];
                if (englishName)
                {
                    return item.NameEn;
                }
                else
                {
                    return item.Name;
                }
            }
            return string.Empty;
        }

        public static string GetCategoryName<T>(this Dictionary<int, T> dictionary, int key) where T : BaseModel
        {
            return GetCategoryName<T>(dictionary, key, false);
        }

        public static string GetCategoryName<T>(this Dictionary<int, T> dictionary, int key, bool englishName) where T : BaseModel
        {
            T item = default(T);
            // TryGetValue does the lookup once; on a miss item stays default and is never read.
            if (dictionary.TryGetValue(key, out item))
            {
                if (englishName)
                {
                    return item.NameEn;
                }
                else
                {
                    return item.Name;
                }
            }
            return string.Empty;
        }
    }
}

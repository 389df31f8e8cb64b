/*
 * Caches job functions from Dal.JobFunction, keyed by Id and by case-insensitive Name, along with
 * per-parent child lists and the job-function directory listing. GetJobFunctions builds each
 * parent's child list from the main dictionary the first time that parent is requested, then
 * stores it. Three locks split the work: _LockMe for the main dictionary, _LockChild for the child
 * lists and _LockDirectory for the directory. _LockMe is taken only inside _LockChild, never the
 * other way round.
 */
using System;
using System.Collections.Generic;
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 职能分类缓存
    /// </summary>
    public static class JobFunction
    {
        private static readonly object _LockMe = new object();

        #region 职能分类缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.JobFunction> _JobFunctionDictionary;

        /// <summary>
        /// 职能分类缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.JobFunction> JobFunctionDictionary
        {
            get
            {
                if (_JobFunctionDictionary == null)
                {
                    lock (_LockMe)
                    {
                        if (_JobFunctionDictionary == null)
                        {
                            // Name lookups ignore case using ordinal comparison, so "Sales" and
                            // "SALES" find the same entry. Ids use default int equality.
                            _JobFunctionDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.JobFunction>(
                                t => t.Id,
                                t => t.Name,
                                EqualityComparer<int>.Default,
                                StringComparer.OrdinalIgnoreCase,
                                Dal.JobFunction.GetJobFunctions()
                                );
                        }
                    }
                }
                return _JobFunctionDictionary;
            }
        }

        /// <summary>
        /// 获取指定父级ID的职能分类
        /// </summary>
        /// <param name="parentId">父级ID</param>
        /// <returns></returns>
        public static IEnumerable<Category.Model.JobFunction> GetJobFunctions(int parentId)
        {
            // Negative parent Ids are rejected before any lock is taken. Zero is accepted like any
            // other non-negative Id.
            if (parentId < 0)
            {
                throw new ArgumentOutOfRangeException("parentId");
            }
            lock (_LockChild)
            {
                // On a miss, every job function is scanned once and the matches are stored. This
                // happens even when there are no matches, so a parent without children caches an
                // empty list and is not scanned again. Reading JobFunctionDictionary here may
                // trigger its first load under _LockChild.
                if (!_ChildListDictionary.ContainsKey(parentId))
                {
                    var list = new List<Category.Model.JobFunction>();
                    foreach (var item in JobFunctionDictionary)
                    {
                        if (item.ParentId == parentId)
                        {
                            list.Add(item);
                        }
                    }
                    _ChildListDictionary.Add(parentId, list);
                }
                // Every later call with the same parentId returns this same stored list instance.
                return _ChildListDictionary[parentId];
            }
        }

        /// <summary>
        /// This holds the child lists keyed by parent Id. It is a plain Dictionary, so every read
        /// and write of it is made under _LockChild.
        /// </summary>
        private static Dictionary<int, IEnumerable<Category.Model.JobFunction>> _ChildListDictionary =
            new Dictionary<int, IEnumerable<Category.Model.JobFunction>>();

        private static readonly object _LockChild = new object();
        #endregion

        #region 职能目录清单

        private static IEnumerable<Category.Model.JobFunctionDirectory> _DirectoryList;
        private static readonly object _LockDirectory = new object();

        /// <summary>
        /// 职能目录清单
        /// </summary>
        public static IEnumerable<Category.Model.JobFunctionDirectory> JobFunctionDirectoryListing
        {
            get
            {
                if (_DirectoryList == null)
                {
                    lock (_LockDirectory)
                    {
                        // The directory listing is loaded once under its own lock, so filling it
                        // neither waits on nor blocks the job-function dictionary.
                        if (_DirectoryList == null)
                        {
                            _DirectoryList = Dal.JobFunctionDirectory.GetJobFunctionDirectoryListing();
                        }
                    }
                }
                return _DirectoryList;
            }
        } 
        #endregion
    }
}

/*
 * Keeps the currency list from Dal.Currency in a dictionary keyed by Id and by Name, filled lazily
 * on the first access. After that, every read returns the same dictionary without taking the lock.
 */
using Garlavik.Category.Dal;
using Garlavik.Category.Model;

namespace Garlavik.Category.Caching
{
    /// <summary>
    /// 币种缓存
    /// </summary>
    public static class Currency
    {
        private static readonly object _LockMe = new object();
        #region 币种缓存，双键映射表：Id,Name

        private static Collections.DoubleKeyDictionary<int, string, Category.Model.Currency> _CurrencyDictionary;

        /// <summary>
        /// 币种缓存，双键映射表：Id,Name
        /// </summary>
        public static Collections.DoubleKeyDictionary<int, string, Category.Model.Currency> CurrencyDictionary
        {
            get
            {
                if (_CurrencyDictionary == null)
                {
                    // Only threads that find the cache empty take the lock. The repeated check
                    // inside it ensures a single load, even when several threads arrive together.
                    // If GetCurrencies throws, nothing is stored, so a later read attempts the
                    // load again.
                    lock (_LockMe)
                    {
                        if (_CurrencyDictionary == null)
                        {
                            _CurrencyDictionary = new Collections.DoubleKeyDictionary<int, string, Category.Model.Currency>(
                                t => t.Id,
                                t=>t.Name,
                                Dal.Currency.GetCurrencies()
                                );
                        }
                    }
                }
                return _CurrencyDictionary;
            }
        }

        #endregion
    }
}

/*
 * Keeps items of type T in two indexes at once: a hash dictionary keyed by the value the supplied
 * getKey function computes, and a sorted dictionary that orders items by their own CompareTo.
 * Lookups by key use the hash index, while enumeration and CopyTo use the sorted index, so items
 * come out in ascending value order. Add, Remove, RemoveByKey and Clear always change both indexes
 * together, which keeps their contents matched one to one. Because the sorted index is keyed by
 * the item itself, two items with different keys that compare equal cannot both be stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Garlavik.Collections
{
    /// <summary>
    /// 支持按值排序的字典。
    /// 泛型参数说明：
    /// K = 键类型；
    /// T = 值类型；
    /// </summary>
    public class SortByValueDictionary<K, T> : ICollection<T> where T : IComparable<T>
    {
        /// <summary>
        /// Primary index from getKey(item) to item. Its Count serves as the collection's Count.
        /// </summary>
        private IDictionary<K, T> m_Dictionary;
        /// <summary>
        /// Sorted index keyed and valued by the item itself, using T's default comparer. Only its
        /// keys are ever read.
        /// </summary>
        private IDictionary<T, T> m_SortedDictionary;
        /// <summary>
        /// Must return the same key for an item every time, because Contains and Remove recompute
        /// the key to find the stored entry.
        /// </summary>
        private Func<T, K> m_GetKey;

        /// <summary>
        /// 初始化 <see cref="SortByValueDictionary&lt;K,T&gt;"/> 类的新实例。
        /// </summary>
        /// <param name="getKey">获取键的函数。</param>
        public SortByValueDictionary(Func<T, K> getKey)
            : this(getKey, EqualityComparer<K>.Default, null)
        {
        }

        /// <summary>
        /// 初始化 <see cref="SortByValueDictionary&lt;K,T&gt;"/> 类的新实例。
        /// </summary>
        /// <param name="getKey">获取键的函数。</param>
        /// <param name="keyEqualCompare">键的相等比较器。</param>
        public SortByValueDictionary(Func<T, K> getKey, IEqualityComparer<K> keyEqualCompare)
            : this(getKey, keyEqualCompare, null)
        {
        }

        /// <summary>
        /// 初始化 <see cref="SortByValueDictionary&lt;K,T&gt;"/> 类的新实例。
        /// </summary>
        /// <param name="getKey">获取键的函数。</param>
        /// <param name="keyEqualComparer">键的相等比较器。</param>
        /// <param name="sourceList">初始化源，可以为null。</param>
        public SortByValueDictionary(Func<T, K> getKey, IEqualityComparer<K> keyEqualComparer, IEnumerable<T> sourceList)
        {
            if (getKey == null)
            {
                throw new ArgumentNullException("getKey");
            }
            if (keyEqualComparer == null)
            {
                throw new ArgumentNullException("keyEqualComparer");
            }

            m_GetKey = getKey;
            m_Dictionary = new Dictionary<K, T>(keyEqualComparer);
            // No comparer is passed, so the ordering comes from T's IComparable<T> implementation.
            m_SortedDictionary = new SortedDictionary<T, T>();

            if (sourceList != null)
            {
                // Loading the source through AddRange applies the same duplicate rules as later
                // calls.
                AddRange(sourceList);
            }
        }

        /// <summary>
        /// 获取 <see cref="SortByValueDictionary&lt;K,T&gt;"/>中与指定的键相关联的值。
        /// </summary>
        /// <param name="key">键。</param>
        /// <returns>与指定的键相关联的值。</returns>
        public T this[K key]
        {
            get
            {
                return m_Dictionary[key];
            }
        }

        /// <summary>
        /// 尝试获取指定键对应的数据对象。
        /// </summary>
        /// <param name="key">键。</param>
        /// <param name="item">输出参数，键所对应的数据对象。</param>
        /// <returns>如果找到键则返回真，否则返回假。</returns>
        public bool TryGetValue(K key, out T item)
        {
            return m_Dictionary.TryGetValue(key, out item);
        }

        /// <summary>
        /// 判断是否含有指定的键。
        /// </summary>
        /// <param name="key">键。</param>
        public bool ContainsKey(K key)
        {
            return m_Dictionary.ContainsKey(key);
        }

        /// <summary>
        /// 将指定集合的元素添加到 <see cref="SortByValueDictionary&lt;K,T&gt;"/>中。
        /// </summary>
        /// <param name="collection">指定的集合。</param>
        public void AddRange(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection", "collection不能为null。");
            }

            K key;
            foreach (T item in collection)
            {
                key = m_GetKey(item);
                // A repeated key is only traced here. The Add below still throws for it, so the
                // loop stops at the first duplicate, and items added before it stay in both
                // indexes.
                if (m_Dictionary.ContainsKey(key))
                {
                    Trace.WriteLine("发现重复键值");
                    Trace.WriteLine(string.Format("K: {0}", key));
                    Trace.WriteLine(string.Format("Item: {0}", item));
                }
                m_Dictionary.Add(key, item);
                // Throws if an item that compares equal to this one is already stored.
                m_SortedDictionary.Add(item, item);
            }
        }

        #region ICollection<T> Members

        /// <summary>
        /// 返回一个循环访问 <see cref="SortByValueDictionary&lt;K,T&gt;"/>的枚举数。
        /// </summary>
        /// <returns>可用于循环访问 <see cref="SortByValueDictionary&lt;K,T&gt;"/>的枚举数。</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates in ascending CompareTo order, not in insertion or key order.
            return m_SortedDictionary.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_SortedDictionary.Keys.GetEnumerator();
        }

        /// <summary>
        /// 向 <see cref="SortByValueDictionary&lt;K,T&gt;"/>中添加一个项目。
        /// </summary>
        /// <param name="item">要添加的对象。</param>
        public void Add(T item)
        {
            K key = m_GetKey(item);
            // The key index is written first. If the sorted index then rejects the item because an
            // equal item is already there, the key entry is removed again before the exception is
            // rethrown, so both indexes still match.
            m_Dictionary.Add(key, item);
            try
            {
                m_SortedDictionary.Add(item, item);
            }
            catch
            {
                m_Dictionary.Remove(key);
                throw;
            }
        }

        /// <summary>
        /// 从<see cref="SortByValueDictionary&lt;K,T&gt;"/>中移除所有项目。
        /// </summary>
        public void Clear()
        {
            m_Dictionary.Clear();
            m_SortedDictionary.Clear();
        }

        /// <summary>
        /// 确定 <see cref="SortByValueDictionary&lt;K,T&gt;"/>是否包含特定值。
        /// 注意，只有item值和字典中同键的值比较相等才返回真。
        /// </summary>
        /// <param name="item">要在 <see cref="SortByValueDictionary&lt;K,T&gt;"/>中查找的对象。</param>
        /// <returns>如果在 <see cref="SortByValueDictionary&lt;K,T&gt;"/>中找到 item，则为 true；否则为 false。</returns>
        public bool Contains(T item)
        {
            K key = m_GetKey(item);
            T valueInDic;
            if (!m_Dictionary.TryGetValue(key, out valueInDic))
            {
                return false;
            }
            // A key match alone is not enough: the stored item must also compare equal to item. An
            // item whose key is present but whose content differs gives false.
            return valueInDic.CompareTo(item) == 0;
        }

        /// <summary>
        /// 从特定的 Array 索引处开始，将 <see cref="SortByValueDictionary&lt;K,T&gt;"/>的元素复制到一个 Array 中。
        /// </summary>
        /// <param name="array">从 <see cref="SortByValueDictionary&lt;K,T&gt;"/> 复制的元素的目标位置。</param>
        /// <param name="arrayIndex"><paramref name="array"/> 中从零开始的索引，从此索引开始进行复制。</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            // Writes the items in ascending value order.
            m_SortedDictionary.Keys.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// 获取 <see cref="SortByValueDictionary&lt;K,T&gt;"/> 中包含的元素数。
        /// </summary>
        public int Count
        {
            // Both indexes hold the same items, so this equals the sorted index's count as well.
            get { return m_Dictionary.Count; }
        }
        /// <summary>
        /// 获取一个值，该值指示 <see cref="SortByValueDictionary&lt;K,T&gt;"/> 是否为只读。
        /// </summary>
        public bool IsReadOnly
        {
            get { return m_Dictionary.IsReadOnly; }
        }
        /// <summary>
        /// 从<see cref="SortByValueDictionary&lt;K,T&gt;"/>中移除特定对象的第一个匹配项。
        /// </summary>
        /// <param name="item">要从集合中移除的对象。</param>
        /// <returns>
        /// 如果已从 <see cref="SortByValueDictionary&lt;K,T&gt;"/>中成功移除 item，则为 true；否则为 false。如果在原始的<see cref="SortByValueDictionary&lt;K,T&gt;"/>中没有找到 item，该方法也会返回 false。
        /// </returns>
        public bool Remove(T item)
        {
            K key = m_GetKey(item);
            T stored;
            // Unlike Contains, only the key is checked. The item stored under item's key is
            // removed even if it does not compare equal to item, and the stored item, not the
            // argument, is the one removed from the sorted index.
            bool result = m_Dictionary.TryGetValue(key, out stored) && m_Dictionary.Remove(key);
            if (result)
            {
                m_SortedDictionary.Remove(stored);
            }

            return result;
        }

        /// <summary>
        /// 移除字典中对应键值的对象。
        /// </summary>
        /// <param name="key">键。</param>
        /// <returns>
        /// 如果已从 <see cref="SortByValueDictionary&lt;K,T&gt;"/>中成功移除 item，则为 true；否则为 false。如果在原始的<see cref="SortByValueDictionary&lt;K,T&gt;"/>中没有找到 item，该方法也会返回 false。
        /// </returns>
        public bool RemoveByKey(K key)
        {
            // Works like Remove but starts from the key. A missing key returns false and leaves
            // both indexes unchanged.
            T item = default(T);
            bool result = m_Dictionary.TryGetValue(key, out item);
            if (!result)
                return false;

            m_Dictionary.Remove(key);
            m_SortedDictionary.Remove(item);
            return true;
        }

        #endregion
    }
}

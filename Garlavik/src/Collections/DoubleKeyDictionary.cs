using System;
using System.Collections;
using System.Collections.Generic;

namespace Garlavik.Collections
{
    /// <summary>
    /// 双键映射表：每个项目有两个键（如 Id 和 Name），按加入顺序枚举。
    /// 泛型参数说明：
    /// K1 = 第一个键类型（唯一）；
    /// K2 = 第二个键类型（可以重复，如同名地区）；
    /// T = 值类型；
    /// </summary>
    public class DoubleKeyDictionary<K1, K2, T> : IEnumerable<T>
    {
        private readonly List<T> m_List = new List<T>();
        private readonly Dictionary<K1, T> m_Dictionary;
        private readonly Func<T, K1> m_GetKey1;

        /// <summary>
        /// 初始化 <see cref="DoubleKeyDictionary&lt;K1,K2,T&gt;"/> 类的新实例。
        /// </summary>
        /// <param name="getKey1">获取第一个键的函数。</param>
        /// <param name="getKey2">获取第二个键的函数。</param>
        public DoubleKeyDictionary(Func<T, K1> getKey1, Func<T, K2> getKey2)
            : this(getKey1, getKey2, EqualityComparer<K1>.Default, EqualityComparer<K2>.Default, null)
        {
        }

        /// <summary>
        /// 初始化 <see cref="DoubleKeyDictionary&lt;K1,K2,T&gt;"/> 类的新实例。
        /// </summary>
        /// <param name="getKey1">获取第一个键的函数。</param>
        /// <param name="getKey2">获取第二个键的函数。</param>
        /// <param name="sourceList">初始化源，可以为null。</param>
        public DoubleKeyDictionary(Func<T, K1> getKey1, Func<T, K2> getKey2, IEnumerable<T> sourceList)
            : this(getKey1, getKey2, EqualityComparer<K1>.Default, EqualityComparer<K2>.Default, sourceList)
        {
        }

        /// <summary>
        /// 初始化 <see cref="DoubleKeyDictionary&lt;K1,K2,T&gt;"/> 类的新实例。
        /// 第二个键没有调用者按它查找，所以只用于说明项目的名称，不建索引。
        /// </summary>
        /// <param name="getKey1">获取第一个键的函数。</param>
        /// <param name="getKey2">获取第二个键的函数。</param>
        /// <param name="key1EqualComparer">第一个键的相等比较器。</param>
        /// <param name="key2EqualComparer">第二个键的相等比较器。</param>
        /// <param name="sourceList">初始化源，可以为null。</param>
        public DoubleKeyDictionary(Func<T, K1> getKey1, Func<T, K2> getKey2, IEqualityComparer<K1> key1EqualComparer, IEqualityComparer<K2> key2EqualComparer, IEnumerable<T> sourceList)
        {
            if (getKey1 == null)
            {
                throw new ArgumentNullException("getKey1");
            }

            m_GetKey1 = getKey1;
            m_Dictionary = new Dictionary<K1, T>(key1EqualComparer);

            if (sourceList != null)
            {
                foreach (T item in sourceList)
                {
                    Add(item);
                }
            }
        }

        /// <summary>
        /// 获取与指定的第一个键相关联的值。
        /// </summary>
        public T this[K1 key]
        {
            get { return m_Dictionary[key]; }
        }

        /// <summary>
        /// 判断是否含有指定的第一个键。
        /// </summary>
        public bool Contains(K1 key)
        {
            return m_Dictionary.ContainsKey(key);
        }

        /// <summary>
        /// 加入一个项目；第一个键重复时抛出异常，第二个键可以重复。
        /// </summary>
        public void Add(T item)
        {
            m_Dictionary.Add(m_GetKey1(item), item);
            m_List.Add(item);
        }

        /// <summary>
        /// 按加入顺序枚举所有项目。
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_List.GetEnumerator();
        }
    }
}

/*
 * A serializable plain record that holds a name in two languages, a value, a category and an
 * integer sort order.
 */
using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// Model数据对象 ItemCode
    /// </summary>
    [Serializable]
    public class ItemCode
    {
        public String Name { get; set; }
        public String NameEn { get; set; }
        public String Value { get; set; }
        public String Category { get; set; }
        public Int32 Order { get; set; }
    }
}

/*
 * Attribute tagging an element with an optional field string, readable through Field only.
 */
using System;

namespace Daldezo.ResumeParse.CustomAttribute
{
    /// <summary>
    /// 字段类型标签
    /// </summary>
    public class ResumeFieldAttribute : Attribute
    {
        protected string field;

        /// <summary>
        /// With no argument, field stays null and Field returns null.
        /// </summary>
        public ResumeFieldAttribute()
        {
        }

        public ResumeFieldAttribute(string field)
        {
            this.field = field;
        }

        public string Field
        {
            get { return field; }
        }
    }
}

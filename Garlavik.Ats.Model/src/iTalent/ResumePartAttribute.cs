/*
 * Marks a class, at most once, with a resume template part code that is passed to the constructor
 * and kept in the public PartCode field.
 */
using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 模板解析对象标记
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ResumePartAttribute : Attribute
    {
        /// <summary>
        /// 区块Code
        /// </summary>
        public string PartCode;

        /// <summary>
        /// 模板解析对象构造器
        /// </summary>
        public ResumePartAttribute(string partCode)
        {
            PartCode = partCode;
        }
    }
}

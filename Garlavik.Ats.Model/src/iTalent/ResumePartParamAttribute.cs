/*
 * Marks a property, at most once, with a template parameter code that is passed to the constructor
 * and exposed through the public ParamCode field.
 */
using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 模板解析模型属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ResumePartParamAttribute : Attribute
    {
        /// <summary>
        /// 模板解析模型属性对象标记
        /// </summary>
        public string ParamCode;

        /// <summary>
        /// 模板解析模型属性对象构造器
        /// </summary>
        public ResumePartParamAttribute(string paramCode)
        {
            ParamCode = paramCode;
        }
    }
}

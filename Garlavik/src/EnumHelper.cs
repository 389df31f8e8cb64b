/*
 * Turns an enum value into readable text using each member's DescriptionAttribute, falling back to
 * the member name when there is none. Flag combinations are handled by splitting the enum's own
 * ToString output on commas and joining the parts back with a comma and a space.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Garlavik
{
    /// <summary>
    /// 枚举帮助类
    /// </summary>
    public static class EnumHelper
    {
        private const char EnumSeperatorCharacter = ',';

        /// <summary>
        /// 获取枚举的描述，需包含Description属性
        /// </summary>
        /// <param name="value">枚举</param>
        /// <returns></returns>
        /// <example>
        /// enum eg
        /// {
        ///     [Description("One")]
        ///     item1
        /// }
        /// 获取item1的描述，则返回One
        /// </example>
        public static string GetDescription(this Enum value)
        {
            // For a flags value, ToString gives names such as "Read, Write", so each name is split
            // out and trimmed.
            var enumValueList = value.ToString().Split(EnumSeperatorCharacter);  //多个枚举按逗号分隔
            var retValues = new string[enumValueList.Length]; 
            for (int i = 0; i < enumValueList.Length; i++)
            {
                var fieldInfo = value.GetType().GetField(enumValueList[i].Trim());
                if(fieldInfo == null)
                {
                    // A value that matches no member has a number as its ToString, which finds no
                    // field of that name, so the value is rejected.
                    throw new ArgumentException("传入的值不属于正确的枚举定义值", "value");
                }

                var attrs = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                // For example, if Read carries Description("Readable") and Write has none, the
                // result is "Readable, Write".
                retValues[i] = (attrs != null && attrs.Length > 0) ? attrs[0].Description : enumValueList[i].Trim();
            }
            
            return string.Join(", ", retValues);
        }
    }
}

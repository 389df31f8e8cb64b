/*
 * Attribute carrying one info-type string, set once by its constructor and then only readable.
 */
using System;

namespace Daldezo.ResumeParse.CustomAttribute
{
    /// <summary>
    /// 字段类型标签
    /// </summary>
    public class JobInfoTypeAttribute : Attribute
    {
        protected string infoType;

        public JobInfoTypeAttribute(string infoType)
        {
            // Stored as given, with no checks for null or empty text.
            this.infoType = infoType;
        }

        public string InfoType
        {
            get { return infoType; }
        }
    }
}

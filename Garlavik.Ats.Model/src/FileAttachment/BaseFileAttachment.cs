/*
 * Attachment base that holds a content type and an extension and writes them to, or reads them
 * from, a string dictionary under the keys "ContentType" and "Extension". Subclasses override both
 * methods to add their own keys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Garlavik.Ats.Model.FileAttachment
{
    /// <summary>
    /// 附件：内容类型和扩展名，可与键值对互相转换（子类在此之上加自己的键）。
    /// </summary>
    [Serializable, DataContract]
    public abstract class BaseFileAttachment
    {
        /// <summary>
        /// 内容类型，如 text/html
        /// </summary>
        [DataMember]
        public String ContentType { get; set; }

        /// <summary>
        /// 扩展名
        /// </summary>
        [DataMember]
        public String Extension { get; set; }

        /// <summary>
        /// 从键值对设置附件信息；缺少的键保持原值。
        /// </summary>
        public virtual void SetAttachmentInfo(Dictionary<string, string> contentDictionary)
        {
            // A null dictionary changes nothing.
            if (contentDictionary != null)
            {
                string value;
                if (contentDictionary.TryGetValue("ContentType", out value))
                {
                    // A key that is present but holds null sets the property to null.
                    ContentType = value;
                }
                if (contentDictionary.TryGetValue("Extension", out value))
                {
                    Extension = value;
                }
            }
        }

        /// <summary>
        /// 创建键值对
        /// </summary>
        public virtual Dictionary<string, string> ToDictionary()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // Both keys are always written, even when null, so calling SetAttachmentInfo with the
            // result restores both properties exactly.
            dict["ContentType"] = ContentType;
            dict["Extension"] = Extension;
            return dict;
        }
    }
}

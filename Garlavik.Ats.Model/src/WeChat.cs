/*
 * Holds WeChat app credentials for an employer, and a template message made of a name, a URL and a
 * case-insensitive key/value data map. A new message always starts with a "sendDate" entry set to
 * the local time of construction. Copy builds a fresh message and then writes the source's pairs
 * over it.
 */
using System.Collections.Generic;
using System;

namespace Garlavik.Ats.Model
{
    [Serializable]
    public sealed class WeChatApp
    {
        public string AppId { get; set; }
        public string AppSecret { get; set; }
        public int EmployerId { get; set; }
    }
    /// <summary>
    /// 模块的字段
    /// </summary>
    public sealed class WeChatTemplateMessage
    {
        /// <summary>
        /// 模板ID，必填项
        /// </summary>
        public string TemplateId { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName { get; set; }

        /// <summary>
        /// 模版内容，字典指定
        /// </summary>
        public Dictionary<string, string> Data { get; set; }

        public WeChatTemplateMessage(string templateName)
        {
            TemplateName = templateName;
            // Case-insensitive keys mean "SendDate" and "sendDate" refer to the same entry.
            Data = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Data.Add("sendDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        public WeChatTemplateMessage Copy()
        {
            var newMessage = new WeChatTemplateMessage(TemplateName);
            // The source's sendDate overwrites the new constructor's timestamp, so the copy keeps
            // the original send date.
            foreach (var pair in Data) newMessage.Data[pair.Key] = pair.Value;
            newMessage.Url = Url;
            return newMessage;
        }
    }
}

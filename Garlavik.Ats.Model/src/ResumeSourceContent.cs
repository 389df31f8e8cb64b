/*
 * Describes a resume attachment on top of the shared file-attachment base, adding the text
 * encoding, the full text and the owning resume id. The encoding is stored only as a code page
 * number, so DataEncoding is a view over CodePage. SetAttachmentInfo and ToDictionary carry
 * ResumeId and the code page through a string dictionary after the base class handles its own
 * keys. IsTextOrHtml classifies the content from its extension first and its MIME type second.
 */
using Garlavik.Ats.Model.FileAttachment;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using Garlavik.Text.Extracting;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 简历附件
    /// </summary>
    [Serializable, DataContract]
    public sealed class ResumeSourceContent:BaseFileAttachment
    {
        /// <summary>
        /// DataEncoding
        /// </summary>
        public Encoding DataEncoding
        {
            // Returns null while no code page is set; Encoding.GetEncoding throws if the stored
            // number is not a code page the platform knows.
            get { return CodePage.HasValue ? Encoding.GetEncoding(CodePage.Value) : null; }
            set
            {
                if (value != null)
                {
                    CodePage = value.CodePage;
                }
                else
                {                    
                    // Assigning null does not clear the encoding: it stores the platform default
                    // code page, so the getter then returns that encoding instead of null.
                    CodePage = Encoding.Default.CodePage;
                }
            }
        }
        /// <summary>
        /// 代码
        /// </summary>
        [DataMember]
        public Int32? CodePage { get; set; }
        /// <summary>
        /// 简历模板
        /// </summary>
        [DataMember]
        public String FullTextResume { get; set; }

        #region Wais 检索用字段
        /// <summary>
        /// 用户简历ID
        /// </summary>
        public Int32 ResumeId { get; set; }
        #endregion

        /// <summary>
        /// 设置键值对
        /// </summary>
        public override void SetAttachmentInfo(Dictionary<string, string> contentDictionary)
        {
            base.SetAttachmentInfo(contentDictionary);
            if (contentDictionary != null)
            {
                // Once a dictionary is given, ResumeId is required: a missing key throws
                // KeyNotFoundException and a non-numeric value throws FormatException.
                ResumeId = Int32.Parse(contentDictionary["ResumeId"]);
                // The DataEncoding key is optional; without it CodePage keeps whatever value it
                // already had.
                if (contentDictionary.ContainsKey("DataEncoding"))
                {
                    CodePage = Int32.Parse(contentDictionary["DataEncoding"]);
                }
            }
        }

        public ResumeAvatar ResumeAvatar { get; set; }

        /// <summary>
        /// 创建键值对
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, string> ToDictionary()
        {
            Dictionary<string,string> dict = base.ToDictionary();
            dict["ResumeId"] = ResumeId.ToString();
            if (CodePage.HasValue)
            {
                dict["DataEncoding"] = CodePage.Value.ToString();
            }
            return dict;
        }

        /// <summary>
        /// 是不是HTML或是其他文本类型
        /// </summary>
        /// <returns></returns>
        public bool IsTextOrHtml()
        {
            if (string.IsNullOrEmpty(ContentType)) return true;
            if (!string.IsNullOrEmpty(Extension))
            {
                // Extension patterns are unanchored, so any extension containing doc or pdf
                // returns false before the content type is read, even when that type says html.
                if(Regex.IsMatch(Extension,"(doc|docx|pdf)",RegexOptions.IgnoreCase)) return false;
                if(Regex.IsMatch(Extension,"(htm|html|txt)",RegexOptions.IgnoreCase)) return true;
            }
            string type = ContentType.ToLower();
            if (string.IsNullOrEmpty(Extension) && type.Equals("*/*")) return true; //没有附件的时候不判断
            // Any type containing html also counts, e.g. application/xhtml+xml returns true; every
            // other type returns false.
            if (type.Equals("text/html") || type.Equals("text/plain") || type.Contains("html")) return true;
            return false;
        }
    }
}

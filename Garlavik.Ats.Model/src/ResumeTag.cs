/*
 * Links a tag string to a resume id. ToHtml HTML-encodes the tag in place once; the private IsHtml
 * flag turns later calls into no-ops, so a&b becomes a&amp;b and stays that way.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 简历标签（无锡项目）
    /// </summary>
    [Serializable]
    public class ResumeTag:BaseModel
    {
        /// <summary>
        /// 简历编号
        /// </summary>
        public int ResumeId { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string Tag { get; set; }

        private bool IsHtml { get; set; }

        public void ToHtml()
        {
            if (IsHtml)
            {
                return;
            }
            if (!string.IsNullOrEmpty(Tag))
            {
                Tag = HttpUtility.HtmlEncode(Tag);
            }
            IsHtml = true;
        }
    }
}

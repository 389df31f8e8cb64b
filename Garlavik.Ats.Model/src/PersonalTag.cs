/*
 * Stores one tag on a personal card, and can HTML-encode the tag in place once.
 */
using System;
using System.Web;

namespace Garlavik.Ats.Model
{
    [Serializable]
    public class PersonalTag : BaseModel
    {
        /// <summary>
        /// 个人名片id
        /// </summary>
        public int PersonalId { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string Tag { get; set; }

        private bool IsHtml { get; set; }

        /// <summary>
        /// 根据数据类型对属性值进行Html编码
        /// </summary>
        public void ToHtml()
        {
            // Returns early after the first call so the tag is never encoded twice; otherwise "&"
            // would become "&amp;amp;".
            if (IsHtml) { return; }
            if (!String.IsNullOrEmpty(Tag)) { Tag = HttpUtility.HtmlEncode(Tag); }
            IsHtml = true;
        }
    }
}

/*
 * A resume template made of detail blocks, each tied to a part. It finds the primary block and
 * edits its body, builds a sample HTML page from each block's sample text in order, finds a block
 * by part code, and maps part codes to formatted headers. Every method checks the details list for
 * null first, and only details that have a Part set are matched or mapped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 简历模板
    /// </summary>
    [Serializable]
    public class ResumeTemplate : BaseModel
    {
        /// <summary>
        /// 模板名称
        /// </summary>
        [Required(ErrorMessage = "请输入模板名称")]
        [StringLength(50, ErrorMessage = "模板名称长度必须小于50个字")]
        public virtual string TemplateName { get; set; }

        /// <summary>
        /// 模板英文名
        /// </summary>
        [StringLength(100, ErrorMessage = "模板英文名长度必须小于100个字")]
        public virtual string TemplateNameEn { get; set; }

        /// <summary>
        /// 模板描述
        /// </summary>
        [StringLength(250, ErrorMessage = "模板描述长度必须小于250个字")]
        public virtual string Description { get; set; }

        /// <summary>
        /// Starts as an empty list so details can be added to a new template. The setter may put
        /// null here, which every method below checks for.
        /// </summary>
        private IList<ResumeTemplateDetail> details = new List<ResumeTemplateDetail>();
        /// <summary>
        /// 模板明细
        /// </summary>
        public virtual IList<ResumeTemplateDetail> Details
        {
            get { return this.details; }
            set { this.details = value; }
        }

        /// <summary>
        /// 主区块明细
        /// </summary>
        public ResumeTemplateDetail PrimaryDetail
        {
            get
            {
                ResumeTemplateDetail detail = null;
                if (details != null)
                {
                    // Returns the first detail whose part is of the primary type, or null if none
                    // is.
                    detail = Details.FirstOrDefault(x => x.Part != null && x.Part.PartType == PartType.Primary);
                }
                return detail;
            }
        }

        /// <summary>
        /// 更新主区块内容
        /// </summary>
        public void UpdatePrimaryDetailBody(string content)
        {
            ResumeTemplateDetail detail = PrimaryDetail;
            if (detail != null)
            {
                detail.TemplateBody = content;
            }
        }

        /// <summary>
        /// 获取Html格式的模板文本
        /// </summary>
        public string GetSimpleBody()
        {
            // The first block's text follows the doctype with no line break between them.
            // AppendLine then adds a break after each block.
            StringBuilder strBuilder = new StringBuilder("<!DOCTYPE html>");
            if (details != null)
            {
                // A null Order sorts as 0, ahead of orders 1 and up. Ties keep their list order.
                foreach (var detail in details.OrderBy(x => x.Order ?? 0))
                {
                    strBuilder.AppendLine(detail.GetSampleBody());
                }
            }
            return strBuilder.ToString();
        }
        /// <summary>
        /// 获取简历区块
        /// </summary>
        public ResumeTemplateDetail GetDetail(string partCode)
        {
            ResumeTemplateDetail detail = null;
            if (details != null)
            {
                // Matches the part code exactly and case-sensitively, and returns null when no
                // detail matches.
                detail = details.FirstOrDefault(x => x.Part != null && x.Part.PartCode.Equals(partCode));
            }
            return detail;
        }

        /// <summary>
        /// 详情页表头模板，必须得含有一个{0}
        /// </summary>
        public String HERDER_BODY = string.Empty;

        /// <summary>
        /// 获取区块所有编码与标题键值对
        /// </summary>
        public IDictionary<string, string> GetDetailPartCodesAndHeaders()
        {
            if (details != null)
            {
                // Each header formats the detail's HeaderBody, or this template's HERDER_BODY when
                // that is null, with the part name as {0}. For example, "Section {0}" with part
                // name "Education" gives "Section Education".
                var tuples = details.Where(d => d.Part != null)
                    .Select(d => new
                    {
                        Code = d.Part.PartCode,
                        Header = string.Format(d.HeaderBody ?? HERDER_BODY, d.Part.PartName)
                    })
                    .ToList();
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (var tuple in tuples)
                {
                    // When several details share a part code, the first in list order wins. Later
                    // ones are skipped instead of failing on a duplicate key.
                    if (!dictionary.ContainsKey(tuple.Code))
                    {
                        dictionary.Add(tuple.Code, tuple.Header);
                    }
                }
                return dictionary;
            }
            // Returns null, not an empty dictionary, when there is no details list.
            return null;
        }
    }
}

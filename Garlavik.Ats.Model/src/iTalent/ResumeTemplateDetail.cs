/*
 * A template block that holds the body text for one part. GetSampleBody replaces the part's
 * parameter codes with their default values. For repeatable parts it also doubles the text and
 * puts the header in front. ResumeTemplate joins these samples into a full page.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 简历模板明细
    /// </summary>
    [Serializable]
    public class ResumeTemplateDetail : BaseModel
    {
        /// <summary>
        /// 模板Id
        /// </summary>
        public virtual int TemplateId { get; set; }
        /// <summary>
        /// 模板内容
        /// </summary>
        public virtual string TemplateBody { get; set; }

        /// <summary>
        /// 详情页表头模板，必须得含有一个{0}
        /// </summary>
        public string HERDER_BODY = "<h2 style=\"font-size: 14px; font-weight: bold; padding: 8px 14px 0px 14px;line-height:24px;\">{0}</h2>";
        /// <summary>
        /// 详情页表头模板
        /// </summary>
        public virtual string HeaderBody { get; set; }
        /// <summary>
        /// 模板
        /// </summary>
        public ResumeTemplate Template { get; set; }

        /// <summary>
        /// 区块Id
        /// </summary>
        public int PartId { get; set; }

        /// <summary>
        /// 区块
        /// </summary>
        public virtual ResumeTemplatePart Part { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public virtual byte? Order { get; set; }

        /// <summary>
        /// 获取区块示例文本
        /// </summary>
        public string GetSampleBody()
        {
            StringBuilder strBuilder = new StringBuilder(TemplateBody);
            if (!string.IsNullOrEmpty(TemplateBody) && this.Part != null)
            {
                foreach (var param in this.Part.Params)
                {
                    // Plain text substitution that replaces every occurrence of each parameter
                    // code with that parameter's default value, in the order of Params.
                    strBuilder.Replace(param.ParamCode, param.DefaultValue);
                }
                //
                if (this.Part.PartType == PartType.Repeatable)
                {
                    // A repeatable part shows two copies of the filled body. For example, filled
                    // text "A" becomes "A", then "A" again, then a line break. HeaderBody is then
                    // placed in front; the HERDER_BODY field is not used here, and a null
                    // HeaderBody inserts nothing.
                    string repeatTempBody = strBuilder.ToString();
                    strBuilder.AppendLine(repeatTempBody);
                    strBuilder.Insert(0,this.HeaderBody);
                }
            }
            return strBuilder.ToString();
        }
    }
}

/*
 * A resume template part, holding its type, name, code, linked resume property and the parameters
 * whose codes are substituted into detail bodies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 简历模板区块
    /// </summary>
    [Serializable]
    public class ResumeTemplatePart : BaseModel
    {
        /// <summary>
        /// 类型
        /// </summary>
        public virtual PartType PartType { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public virtual string PartName { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        public virtual string PartCode { get; set; }
        /// <summary>
        /// 简历属性
        /// </summary>
        public virtual string ResumeProperty { get; set; }

        /// <summary>
        /// Starts empty so Params can be enumerated on a new part, as GetSampleBody does without a
        /// null check. The setter accepts any list.
        /// </summary>
        private IList<ResumeTemplateParam> parameters = new List<ResumeTemplateParam>();
        /// <summary>
        /// 参数
        /// </summary>
        public virtual IList<ResumeTemplateParam> Params
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }
    }
}

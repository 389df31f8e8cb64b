using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 简历模板参数
    /// </summary>
    [Serializable]
    public class ResumeTemplateParam : BaseModel
    {
        /// <summary>
        /// 参数名称
        /// </summary>
        public virtual string ParamName { get; set; }
        /// <summary>
        /// 参数代码
        /// </summary>
        public virtual string ParamCode { get; set; }

        /// <summary>
        /// 格式
        /// </summary>
        public virtual string Format { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public virtual string DefaultValue { get; set; }
        /// <summary>
        /// 区块
        /// </summary>
        public virtual ResumeTemplatePart Part { get; set; }
    }
}

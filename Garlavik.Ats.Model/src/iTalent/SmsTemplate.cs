using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 短信模板
    /// </summary>
    public sealed class SmsTemplate : BaseModel
    {
        /// <summary>
        /// 模板名称
        /// </summary>
        [Required(ErrorMessage = "请输入模板名称")]
        [StringLength(50, ErrorMessage = "模板名称不能超过50个字")]
        public string TemplateName { get; set; }

        /// <summary>
        /// 模板内容
        /// </summary>
        [Required(ErrorMessage = "请输入模板内容")]
        [StringLength(294, ErrorMessage = "模板内容不能超过294个字")]
        public string Body { get; set; }
    }
}

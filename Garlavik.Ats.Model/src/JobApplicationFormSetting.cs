/*
 * Holds the application form id and the invitation mail template id chosen for a job, with
 * validation attributes and a flag that tells whether both ids are set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位的应聘表和应聘表邀请邮件模板设置
    /// </summary>
    [Serializable]
    public sealed class JobApplicationFormSetting
    {
        /// <summary>
        /// 职位id
        /// </summary>
        public int JobId { get; set; }
        /// <summary>
        /// 应聘表Id
        /// </summary>
        [Required(ErrorMessage = "请选择应聘表")]
        public int ApplicationFormId { get; set; }

        /// <summary>
        /// 职位邀请邮件模板Id
        /// </summary>
        [Required(ErrorMessage = "请选择应聘表邀请邮件模板")]
        public int InviteMailTemplateId { get; set; }

        /// <summary>
        /// 是否有值，公共类型转换时使用
        /// </summary>
        public bool HasValue
        {
            // Zero counts as unset, so this is true only when both ids are non-zero. For example,
            // form 5 with template 0 gives false.
            get { return this.ApplicationFormId != 0 && this.InviteMailTemplateId != 0; }
        }
    }
}

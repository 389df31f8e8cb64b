using System;
using System.Collections.Generic;
namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 邮件模版类型
    /// </summary>
    [Serializable]
    public class MailTemplateType
    {
        /// <summary>
        /// 面试通知
        /// </summary>
        public const int InterviewNotice = 1;

        /// <summary>
        /// 录用通知
        /// </summary>
        public const int OfferLetter = 2;

        /// <summary>
        /// 邀请填写申请表
        /// </summary>
        public const int ApplicationFormInvitation = 3;

        /// <summary>
        /// 推荐
        /// </summary>
        public const int Recommend = 4;
        /// <summary>
        /// 模版类型Id
        /// </summary>
        public Int32 Id
        {
            // These Ids line up with the constants above (1 to 4), so changing a constant breaks
            // templates already stored under it.
            get;
            set;
        }

        /// <summary>
        /// 模版类型
        /// </summary>
        public String TemplateType
        {
            get;
            set;
        }

        /// <summary>
        /// 模版类型英文
        /// </summary>
        public String TemplateTypeEn
        {
            get;
            set;
        }

        /// <summary>
        /// 描述说明
        /// </summary>
        public String Description
        {
            get;
            set;
        }

        /// <summary>
        /// 模版参数列表
        /// </summary>
        public IList<MailTemplateParameter> Parameters
        {
            // May be null when parameters were not loaded; check before iterating.
            get;
            set;
        }

        /// <summary>
        /// 系统提供的默认邮件模版名称
        /// </summary>
        public String DefaultTemplateName
        {
            get;
            set;
        }

        /// <summary>
        /// 系统提供的默认邮件模版内容
        /// </summary>
        public String DefaultBody
        {
            get;
            set;
        }

        /// <summary>
        /// Subject line used when a template is created from this type's defaults.
        /// </summary>
        public string DefaultSubject { get; set; }

        /// <summary>
        /// 默认附件内容
        /// </summary>
        public String DefaultAttachment { get; set; }

        /// <summary>
        /// 是否支持附件
        /// </summary>
        public Boolean SupportAttachment { get; set; }

        /// <summary>
        /// 邮件模版分组
        /// </summary>
        public MailTempGroup TempGroup { get; set; }
        /// <summary>
        /// 默认申请答复内容
        /// </summary>
        public String DefaultApplyBody { get; set; }
    }
}

using System;
namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 邮件参数
    /// </summary>
    [Serializable]
    public class MailTemplateParameter
    {
        /// <summary>
        /// 模版类型Id
        /// </summary>
        public Int32 TemplateTypeId
        {
            // Links the parameter to its MailTemplateType by that type's Id, so a mismatch hides
            // it from the type's parameter list.
            get;
            set;
        }

        /// <summary>
        /// 参数名称
        /// </summary>
        public String ParameterName
        {
            get;
            set;
        }

        /// <summary>
        /// 参数标识
        /// </summary>
        public String ParameterCode
        {
            // Code used to look up the parameter; keep it unique within one template type or
            // lookups become ambiguous.
            get;
            set;
        }

        /// <summary>
        /// 是否显示为可编辑参数
        /// </summary>
        public Boolean Visible
        {
            get;
            set;
        }

        /// <summary>
        /// 格式
        /// </summary>
        public String Format
        {
            get;
            set;
        }

        /// <summary>
        /// 默认值
        /// </summary>
        public String DefaultValue
        {
            get;
            set;
        }
    }
}

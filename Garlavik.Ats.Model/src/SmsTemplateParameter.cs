using System;

namespace Garlavik.Ats.Model
{
    [Serializable]
    public class SmsTemplateParameter
    {
        public Int32 Id { get; set; }
        /// <summary>
        /// Links the parameter to its SmsTemplateType.
        /// </summary>
        public Int32 TemplateTypeId { get; set; }
        /// <summary>
        /// 参数名称
        /// </summary>
        public String ParameterName { get; set; }
        /// <summary>
        /// 参数代码
        /// </summary>
        public String ParameterCode { get; set; }
        /// <summary>
        /// Hidden parameters still exist for the template but are not offered to the user.
        /// </summary>
        public Boolean Visible { get; set; }
        /// <summary>
        /// 参数格式 如 职位名称{0}
        /// </summary>
        public String Format { get; set; }
        /// <summary>
        /// 默认参数值
        /// </summary>
        public String DefaultValue { get; set; }
    }
}

using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Garlavik.Ats.Model.iTransfer
{
    /// <summary>
    /// Stores Password, Code and Refer as plain strings; Refer is only checked when EnableRefer is
    /// true.
    /// </summary>
    public class AccessSetting
    {
        /// <summary>
        /// 记录Id
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// 企业Id
        /// </summary>
        public Int32 EmployerId { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public String Password { get; set; }

        /// <summary>
        /// 激活码
        /// </summary>
        public String Code { get; set; }
        /// <summary>
        /// 获取应聘表时，是否验证推荐码
        /// </summary>
        public bool EnableRefer { get; set; }
        /// <summary>
        /// 推荐码
        /// </summary>
        public String Refer { get; set; }
    }
}

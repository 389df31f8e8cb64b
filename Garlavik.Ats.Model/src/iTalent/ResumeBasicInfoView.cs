namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 简历基本信息（联系方式部分由 ResumeView.HideContact 隐藏）
    /// </summary>
    public sealed class ResumeBasicInfoView
    {
        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 地址英文
        /// </summary>
        public string AddressEn { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// 备用电话
        /// </summary>
        public string AlternativePhone { get; set; }

        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 证件号码
        /// </summary>
        public string DocumentNumber { get; set; }
    }
}

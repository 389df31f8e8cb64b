using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 资格证书
    /// </summary>
    public sealed class ResumeCertificationView
    {
        /// <summary>
        /// 获得时间
        /// </summary>
        public DateTime ObtainedDate { get; set; }

        /// <summary>
        /// 证书
        /// </summary>
        public string Certification { get; set; }

        /// <summary>
        /// 证书英文名
        /// </summary>
        public string CertificationEn { get; set; }

        /// <summary>
        /// 相应得分,无则为空
        /// </summary>
        public int? Mark { get; set; }
    }
}

using System;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// One certificate. Only Certification has an En partner, so only that field is moved by the
    /// resume's language copy.
    /// </summary>
    public class ResumeCertification
    {

        /// <summary>
        /// 标识
        /// </summary>
        /// <value></value>
        public int Id { get; set; }
        /// <summary>
        /// 简历ID
        /// </summary>
        /// <value></value>
        public int ResumeId { get; set; }

        /// <summary>
        /// 获得日期
        /// </summary>
        /// <value></value>
        public DateTime ObtainedDate { get; set; }

        /// <summary>
        /// 资格证说明
        /// </summary>
        /// <value></value>        
        public string Certification { get; set; }

        /// <summary>
        /// 资格证说明（英文）
        /// </summary>
        /// <value></value>
        public string CertificationEn { get; set; }

        /// <summary>
        /// 资格证分数（考试）
        /// </summary>
        /// <value></value>
        public int? Mark { get; set; }

        #region Helper
        /// <summary>
        /// 获得日期.
        /// </summary>
        /// <value></value>
        public string Date
        {
            // Year and month without zero padding, for example March 2009 gives "2009/3".
            get
            {
                return string.Format("{0}/{1}", ObtainedDate.Year, ObtainedDate.Month);
            }
        }

        /// <summary>
        /// 证书获得年份
        /// </summary>
        /// <value></value>
        public string Year
        {
            // A default ObtainedDate gives "1", since DateTime defaults to year 1.
            get { return ObtainedDate.Year.ToString(); }
        }
        /// <summary>
        /// 证书获得月份
        /// </summary>
        /// <value></value>
        public string Month
        {
            get { return ObtainedDate.Month.ToString(); }
        }
        #endregion

    }
}

using System;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// One training entry. Organization, Location, Course and Certification each have En partners
    /// filled by the resume's language copy.
    /// </summary>
    public class ResumeTraining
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
        /// 培训开始时间
        /// </summary>
        /// <value></value>       
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 培训结束时间
        /// </summary>
        /// <value></value>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 培训单位
        /// </summary>
        /// <value></value>
        public string Organization { get; set; }

        /// <summary>
        /// 培训单位（英文）
        /// </summary>
        /// <value></value>
        public string OrganizationEn { get; set; }

        /// <summary>
        /// 培训地点
        /// </summary>
        /// <value></value>
        public string Location { get; set; }

        /// <summary>
        /// 培训地点（英文）
        /// </summary>
        /// <value></value>
        public string LocationEn { get; set; }
        /// <summary>
        /// 培训课程
        /// </summary>
        /// <value></value>
        public string Course { get; set; }
        /// <summary>
        /// 培训课程（英文）
        /// </summary>
        /// <value></value>
        public string CourseEn { get; set; }

        /// <summary>
        /// 获得证书
        /// </summary>
        /// <value></value>       
        public string Certification { get; set; }

        /// <summary>
        /// 获得证书（英文）
        /// </summary>
        /// <value></value>
        public string CertificationEn { get; set; }

        #region Helper

        /// <summary>
        /// 培训开始时间.
        /// </summary>
        /// <value></value>
        public string Start
        {
            // Same "year/month" form as the certificate date, for example June 2010 gives
            // "2010/6".
            get
            {
                return string.Format("{0}/{1}", StartDate.Year, StartDate.Month);
            }
        }

        /// <summary>
        /// 培训结束时间.
        /// </summary>
        /// <value></value>
        public string End
        {
            // EndDate is not nullable, so an entry with no end date shows "1/1".
            get
            {
                return string.Format("{0}/{1}", EndDate.Year, EndDate.Month);
            }
        }

        /// <summary>
        /// 开始时间 年份
        /// </summary>
        /// <value></value>
        public string StartYear
        {
            get { return StartDate.Year.ToString(); }
        }

        /// <summary>
        /// 开始时间 月份
        /// </summary>
        /// <value></value>
        public string StartMonth
        {
            get { return StartDate.Month.ToString(); }
        }

        /// <summary>
        /// The year and month parts are returned as unpadded strings, for example "2010" and "6".
        /// </summary>
        public string EndYear
        {
            get { return EndDate.Year.ToString(); }
        }
        public string EndMonth
        {
            get { return EndDate.Month.ToString(); }
        }

        #endregion
    }
}

using System;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// A saved job. Title, company, date and location are copied in when saved, so they can differ
    /// from the current job. UpdataDate is text, not a DateTime.
    /// </summary>
    public class JobFavourite
    {
        /// <summary>
        /// 自增 ID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 会员 ID
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// 职位 ID
        /// </summary>
        public string JobInfoId { get; set; }
        /// <summary>
        /// 是否更新为当前时间
        /// </summary>
        public int IsPastDated { get; set; }
        /// <summary>
        /// 收藏日期
        /// </summary>
        public DateTime AddFavouriteDate { get; set; }
        /// <summary>
        /// 收藏 职位名称
        /// </summary>
        public string JobTitle { get; set; }
        /// <summary>
        /// 收藏 公司名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 收藏 职位发布日期
        /// </summary>
        public string UpdataDate { get; set; }
        /// <summary>
        /// 职位区域
        /// </summary>
        public string JobLocation { get; set; }
    }
}

using System;
namespace Garlavik.Ats.Model
{
    /// <summary>
    /// One entry per user action; Type and DetailsId may be null when no related record applies.
    /// </summary>
    public class OperationLog
    {
        /// <summary>
        /// 编号
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// 操作用户
        /// </summary>
        public Int32 UserId { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public String UserName { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// 操作描述
        /// </summary>
        public String Description { get; set; }
        /// <summary>
        /// IP Address
        /// </summary>
        public String IpAddress { get; set; }

        /// <summary>
        /// 企业编号
        /// </summary>
        public Int32 EmployerId { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        /// <remarks>
        /// <example>
        /// 职位投递(推送简历)、简历查看
        /// </example>
        /// </remarks>
        public int? Type { get; set; }

        /// <summary>
        /// 关联表
        /// </summary>
        public int? DetailsId { get; set; }
    }
}

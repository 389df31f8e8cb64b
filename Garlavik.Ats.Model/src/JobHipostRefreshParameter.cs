using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// C# 自定义参数实体 
    /// </summary>
    public class JobHipostRefreshParameter
    {

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? ExpiryDateStart { get; set; }

        /// <summary>
        /// 截止时间
        /// </summary>
        public DateTime? ExpiryDateEnd { get; set; }

        /// <summary>
        /// 平台
        /// </summary>
        public string Site { get; set; }

        /// <summary>
        /// Has no documentation and is not tied to any other member shown here.
        /// </summary>
        public int MyProperty { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        public int DeptId { get; set; }

        /// <summary>
        /// 是否包括暂停职位
        /// </summary>
        public bool? ShowStop { get; set; }

        /// <summary>
        /// 是否显示截止 职位
        /// </summary>
        public bool? ShowExpiredJob { get; set; }

        /// <summary>
        /// 负责人
        /// </summary>
        public int PostBy { get; set; }

        /// <summary>
        /// 负责人姓名
        /// </summary>
        public string PostByUerName { get; set; }

        /// <summary>
        /// 是否第一次请求（true 是 / false 非第一次）
        /// </summary>
        public bool? FirstRequest { get; set; }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int? PageIndex { get; set; }

        /// <summary>
        /// 请求行数
        /// </summary>
        public int? PageSize { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace Garlavik.Ats.Model.ViewModel
{
    public class JobHipostRecordParamerter
    {
        /// <summary>
        /// Defaults are the first page of 10 rows, marked as the first request, with stopped posts
        /// hidden.
        /// </summary>
        public JobHipostRecordParamerter()
        {
            PageIndex = 1;
            PageSize = 10;
            FirstRequest = true;
            ShowStop = false;
        }
        /// <summary>
        /// 第一次请求
        /// </summary>
        public Boolean FirstRequest { get; set; }
        public Int32 DeptId { get; set; }
        public String DeptName { get; set; }
        /// <summary>
        /// 发布者
        /// </summary>
        public Int32 PostBy { get; set; }
        /// <summary>
        /// 发布者名称
        /// </summary>
        public String PostByName { get; set; }
        /// <summary>
        /// 发布网站
        /// </summary>
        public string Site { get; set; }
        /// <summary>
        /// 结果类型
        /// 0成功
        /// 1失败
        /// </summary>
        public Int32? PostResult { get; set; }
        public Int32 JobId { get; set; }
        /// <summary>
        /// 职位
        /// </summary>
        public String JobName { get; set; }
        /// <summary>
        /// 发布开始时间
        /// </summary>
        public String CreateDateStart { get; set; }
        /// <summary>
        /// 发布结束时间
        /// </summary>
        public string CreateDateEnd { get; set; }
        /// <summary>
        /// 到期开始时间
        /// </summary>
        public string ExpiredDateStart { get; set; }
        /// <summary>
        /// Upper bound of the expiry range. The dates are kept as raw text for the caller to parse.
        /// </summary>
        public string ExpiredDateEnd { get; set; }
        /// <summary>
        /// 是否显示发布停止任务
        /// </summary>
        public Boolean ShowStop { get; set; }
        /// <summary>
        /// 当前可以查询的列表
        /// </summary>
        public List<Int32> CanviewJobs { get; set; }
        public Int32 PageIndex { get; set; }
        public Int32 PageSize { get; set; }
    }
}

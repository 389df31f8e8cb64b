using System;
using System.Collections.Generic;

namespace Garlavik.Ats.Model.ViewModel
{
    /// <summary>
    /// 活动文件
    /// </summary>
    public class ActiveFile
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 活动编号
        /// </summary>
        public int ActiveId { get; set; }
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// 是否显示在活动
        /// </summary>
        public bool ShowInActive { get; set; }
    }

    /// <summary>
    /// 活动信息
    /// </summary>
    public class ActiveView
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 活动类型
        /// </summary>
        public int TypeId { get; set; }
        /// <summary>
        /// 活动标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        ///活动地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 活动摘要
        /// </summary>
        public string Summary { get; set; }
        /// <summary>
        /// 活动详情
        /// </summary>
        public string Details { get; set; }
        /// <summary>
        /// 创建人邮箱，即报名人员的邮件要有回复
        /// </summary>
        public string CreaterEmail { get; set; }
        /// <summary>
        /// 活动开始时间
        /// </summary>
        public DateTime ActiveTime { get; set; }
        /// <summary>
        /// 报名截止时间
        /// </summary>
        public DateTime EndTime { get; set; }
        /// <summary>
        /// 状态，规范邮件格式
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// 活动图片
        /// </summary>
        public IList<ActiveFile> Files { get; set; }
        /// <summary>
        /// 在线链接
        /// </summary>
        public String OlLink { get; set; }
    }
}

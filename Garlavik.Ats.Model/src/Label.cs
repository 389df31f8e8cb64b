using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 标签model
    /// </summary>
    public class Label
    {
        /// <summary>
        /// 标签Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 标签名
        /// </summary>
        public string LabelText { get; set; }
        /// <summary>
        /// 企业Id
        /// </summary>
        public int EmployerId { get; set; }
        /// <summary>
        /// 用户Id
        /// </summary>
        public int CreateUserId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 标签分类
        /// </summary>
        public int LabelType { get; set; }
        /// <summary>
        /// 简历Id
        /// </summary>
        public int RelatedId { get; set; }
    }
}

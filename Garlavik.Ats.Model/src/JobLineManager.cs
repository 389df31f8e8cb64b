using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位流转对象
    /// </summary>
    [Serializable]
    public class JobLineManager
    {
        /// <summary>
        /// 流程Id
        /// </summary>
        public virtual int Id { get; set; }
        /// <summary>
        /// 企业Id
        /// </summary>
        public virtual int EmployerId { get; set; }
        /// <summary>
        /// 职位Id
        /// </summary>
        public virtual int JobId { get; set; }

        /// <summary>
        /// 用户Id
        /// </summary>
        public virtual int AccountId { get; set; }

        /// <summary>
        /// 用户名字
        /// </summary>
        public virtual string AccountName { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public virtual DateTime CreateDate { get; set; }
    }
}

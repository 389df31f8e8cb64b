using System;
using System.Runtime.Serialization;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 招聘渠道
    /// </summary>

    [Serializable, DataContract]
    public sealed class RecruitChannel
    {
        /// <summary>
        /// 渠道编号
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string UpdatedBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? UpdatedDate { get; set; }

        /// <summary>
        /// 企业编号
        /// </summary>
        [DataMember]
        public int EmployerId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 招聘渠道描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 父渠道编号
        /// </summary>
        [DataMember]
        public int? ParentChannel { get; set; }

        /// <summary>
        /// 内部招聘渠道(不带管理连接的招聘渠道，用来显示筛选简历时的带管理连接的渠道)
        /// </summary>
        public bool SupportManage { get; set; }

        /// <summary>
        /// 系统招聘渠道
        /// </summary>
        public bool SystemChannel { get; set; }

        /// <summary>
        /// C_IAgency渠道(猎头公司派出的猎头顾问的渠道)
        /// </summary>
        public bool IAgencyChannel { get; set; }


        /// <summary>
        /// 过期日期
        /// </summary>
        private DateTime _expiryDate = new DateTime(2049, 12, 31);

        /// <summary>
        /// Defaults to 2049-12-31 when no expiry is given, so a channel created without one stays
        /// current until then.
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }

        /// <summary>
        /// 设置基本属性
        /// </summary>
        /// <param name="user"></param>
        public void SetBaseProp(Usyuser user)
        {
            // Overwrites both creator and updater with the same user and time, so call this only
            // when a channel is first created; on an update it would replace the original creator.
            this.CreatedBy = user.Name;
            this.UpdatedBy = user.Name;
            CreatedDate = DateTime.Now;
            UpdatedDate = DateTime.Now;
            // Also moves the channel into the given user's employer; user must not be null.
            EmployerId = user.EmployerId;
        }

        /// <summary>
        /// 渠道排序号
        /// </summary>
        public int Sort { get; set; }

        /// <summary>
        /// 系统渠道编号
        /// <remarks>
        ///  <b>自定义渠道用到。</b>
        /// </remarks>
        /// </summary>
        public int SysChannelId { get; set; }

        /// <summary>
        /// 智联的渠道编号
        /// </summary>
        public static readonly int Zhaopin = 1002;

        /// <summary>
        /// 中华英才网的渠道编号
        /// </summary>
        public static readonly int ChinaHR = 1003;


        /// <summary>
        /// 招聘网站
        /// </summary>
        public static readonly int RecruitSite = 1;

        /// <summary>
        /// 猎头招聘
        /// </summary>
        public static readonly int HeadhuntingRecruit = 2;

        /// <summary>
        /// 员工推荐
        /// </summary>
        public static readonly int StaffRecommend = 3;

        /// <summary>
        /// 企业人才库
        /// </summary>
        public static readonly int EnterpriseTalentPool = 8;

        /// <summary>
        /// 其他
        /// </summary>
        public static readonly int Others = 9;
    }
}

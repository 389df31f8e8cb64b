using System;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Basic resume details. Only UserName and Address have En partners. Country, Province and City
    /// are ints that are 0 when unset.
    /// </summary>
    public class UserInfo
    {
        public int UserId { get; set; }
        /// <summary>
        /// 用户姓名
        /// </summary>
        /// <value></value>
        public string UserName { get; set; }

        public string UserNameEn { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        /// <value></value>
        public int Sex { get; set; }
        /// <summary>
        /// 生日
        /// </summary>
        /// <value></value>
        public DateTime BirthDay { get; set; }
        /// <summary>
        /// 婚姻状况
        /// </summary>
        /// <value></value>
        public int Marriage { get; set; }
        /// <summary>
        /// 证件类型
        /// </summary>
        /// <value></value>
        public int DocumentType { get; set; }
        /// <summary>
        /// 证件号
        /// </summary>
        /// <value></value>
        public string DocumentNumber { get; set; }
        /// <summary>
        /// 户籍
        /// </summary>
        /// <value></value>
        public int? HuKouId { get; set; }
        /// <summary>
        /// 国籍ID
        /// </summary>
        /// <value></value>
        public int NationalityId { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        /// <value></value>
        public string Phone { get; set; }

        /// <summary>
        /// 可选电话
        /// </summary>
        /// <value></value>
        public string AlternativePhone { get; set; }
        /// <summary>
        /// 国家
        /// </summary>
        /// <value></value>
        public int Country { get; set; }
        /// <summary>
        /// 省份
        /// </summary>
        /// <value></value>
        public int Province { get; set; }
        /// <summary>
        /// 城市
        /// </summary>
        /// <value></value>
        public int City { get; set; }
        /// <summary>
        /// 联系地址（文本）
        /// </summary>
        /// <value></value>
        public string Address { get; set; }

        /// <summary>
        /// 联系地址（文本）(En)
        /// </summary>
        /// <value></value>
        public string AddressEn { get; set; }

        /// <summary>
        /// 邮编
        /// </summary>
        /// <value></value>
        public string Postcode { get; set; }
        /// <summary>
        /// 头像URL
        /// </summary>
        /// <value></value>
        public string PhotoUrl { get; set; }
        /// <summary>
        /// 简历状态
        /// </summary>
        /// <value></value>
        public int Status { get; set; }
        /// <summary>
        /// 工作经验年
        /// </summary>
        /// <value></value>
        public int WorkYears { get; set; }
        /// <summary>
        /// 是否显示头像（1：显示 0：隐藏）
        /// </summary>
        /// <value></value>
        public int IsShowPhoto { get; set; }
    }
}

using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// Admin, Recruite and AdminRecruite hold 1, 2 and 3, but no Flags attribute is declared, so 3
    /// is its own role and bit tests must not be assumed.
    /// </summary>
    [Serializable]
    public enum RoleType
    {
        /// <summary>
        /// 未定义
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// 管理员
        /// </summary>
        Admin = 1,
        /// <summary>
        /// 招聘
        /// </summary>
        Recruite = 2,
        /// <summary>
        /// 管理/招聘
        /// </summary>
        AdminRecruite = 3,
        /// <summary>
        /// 业务用人
        /// </summary>
        BusinessPerson = 4,
        /// <summary>
        /// 外部合作招聘
        /// </summary>
        BoleRecruite = 5,
        /// <summary>
        /// 海客
        /// </summary>
        HiKer = 6
    }
}

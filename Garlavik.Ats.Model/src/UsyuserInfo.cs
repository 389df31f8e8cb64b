using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 帐号或Useryser的附加信息
    /// </summary>
    [Serializable]
    public class UsyuserInfo : BaseModel
    {
        /// <summary>
        /// 用户 Id
        /// </summary>
        public Int32 UserId { get; set; }
        /// <summary>
        /// 性别
        /// Male=1，Female=0
        /// </summary>
        public byte? Gender { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// 职位
        /// </summary>
        [StringLength(20,ErrorMessage="职位内容不能超过{1}个字")]
        public String Position { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        [StringLength(20,ErrorMessage="联系电话不能超过{1}个字")]
        public String Tel { get; set; }
        /// <summary>
        /// 手机号码
        /// </summary>
        [StringLength(20,ErrorMessage="手机号码不能超过{1}个字")]
        public String Mobile { get; set; }
    }
}

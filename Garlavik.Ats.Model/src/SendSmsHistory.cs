using System;
namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 发送短信历史
    /// </summary>
    public class SendSmsHistory:BaseModel
    {
        /// <summary>
        /// 发送给谁
        /// </summary>
        public virtual String SendTo { get; set; }
        /// <summary>
        /// 短信内容
        /// </summary>
        public virtual String Body { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public virtual String Remark { get; set; }
        /// <summary>
        /// 是否已付费
        /// </summary>
        public virtual Boolean IsPaid { get; set; }
    }
}

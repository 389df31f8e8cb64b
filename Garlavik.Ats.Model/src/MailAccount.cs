using System;
namespace Garlavik.Ats.Model
{
    /// <summary>
    ///邮箱账户
    /// </summary>
    [Serializable]
    public class MailAccount : BaseModel
    {
        /// <summary>
        /// Primary key of the stored account; zero until the record has been saved.
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// 用户账户
        /// </summary>
        public string Account
        {
            get;
            set;
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// 邮件服务器
        /// </summary>
        public string Server
        {
            get;
            set;
        }

        /// <summary>
        /// 端口
        /// </summary>
        public int Port
        {
            get;
            set;
        }

        /// <summary>
        /// 是否SSL加密
        /// </summary>
        public bool UseSSL
        {
            get;
            set;
        }

        /// <summary>
        /// 状态
        /// </summary>
        public MailAccountStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// 是否已验证
        /// </summary>
        public bool Verified
        {
            get;
            set;
        }

        /// <summary>
        /// 邮件账号 来源 邮件群发是Hirede 邀请职位发出的是ZhilianJob
        /// </summary>
        public string AccountSource { get; set; }

        /// <summary>
        /// Defaults every new account to the mass-mailing source, so callers creating an
        /// invitation-sending account must overwrite AccountSource after construction.
        /// </summary>
        public MailAccount()
        {
            // Object initializers run after this, so a value set there replaces this default.
            AccountSource = "Daldezo";
        }
        /// <summary>
        /// 用户名
        /// </summary>
        public String LoginName { get; set; }
        /// <summary>
        /// 在职位中选择邮箱账户中 是否显示此邮箱账户
        /// </summary>
        public bool ShowInJobPosting
        {
            get;
            set;
        }
    }
}

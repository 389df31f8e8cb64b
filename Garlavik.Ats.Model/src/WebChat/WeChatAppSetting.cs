namespace Garlavik.Ats.Model.WebChat
{
    /// <summary>
    /// Per-employer social-messaging app binding. AccountType is a plain int, so values outside 1,
    /// 2 and 3 are not rejected here; template IDs may be null when a template is not configured.
    /// </summary>
    public class WeChatAppSetting
    {
        /// <summary>
        /// 微信绑定ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 公司ID
        /// </summary>
        public int EmployerId { get; set; }

        /// <summary>
        /// 应用ID
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// 通讯录秘钥
        /// </summary>
        public string AppSecret { get; set; }

        /// <summary>
        /// 二维码图片路径
        /// </summary>
        public string QrCodeUrl { get; set; }

        /// <summary>
        /// 微信公众号
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// 启用标识
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 账号类型
        /// 1:开发者测试号，2：订阅号，3：服务号
        /// </summary>
        public int AccountType { get; set; }

        /// <summary>
        /// 模板A：职位推荐、职位分享
        /// </summary>
        public string TemplateA { get; set; }

        /// <summary>
        /// 模板B
        /// </summary>
        public string TemplateB { get; set; }

        /// <summary>
        /// 模板C
        /// </summary>
        public string TemplateC { get; set; }

        /// <summary>
        /// 职位发布是否生成微信图文
        /// </summary>
        public bool EnabledWeChatRequisition { get; set; }
    }
}

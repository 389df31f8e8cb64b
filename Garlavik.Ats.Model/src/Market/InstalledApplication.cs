using System;
namespace Garlavik.Ats.Model.Market
{
    /// <summary>
    /// 已经安装的应用
    /// </summary>
    [Serializable]
    public class InstalledApplication
    {
        /// <summary>
        /// 编号
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// 应用Id
        /// </summary>
        public Guid AppId { get; set; }

        /// <summary>
        /// 安装用户
        /// </summary>
        public Int32 InstallUserId { get; set; }

        /// <summary>
        /// 安装时间
        /// </summary>
        public DateTime InstalledDate { get; set; }

        /// <summary>
        /// 是否绑定(特例: 绑定后不可解除)
        /// </summary>
        public Boolean IsBinding { get; set; }

        /// <summary>
        /// 应用
        /// </summary>
        public ApplicationView App { get; set; }
    }
}

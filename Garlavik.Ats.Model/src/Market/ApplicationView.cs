/*
 * Flattens a platform Application into a serializable view. The constructor copies the
 * application's fields once, taking only the name from its category. SupportManage then reports
 * whether a management link is present.
 */
using System;
using Garlavik.Daldezo.AppsPlatform.Contracts;

namespace Garlavik.Ats.Model.Market
{
    [Serializable]
    public sealed class ApplicationView
    {
        /// <summary>
        /// Values are copied at construction, so later changes to app do not show here; app and
        /// app.Category must be non-null or a NullReferenceException is thrown.
        /// </summary>
        public ApplicationView(Application app)
        {
            CategoryName = app.Category.Name;
            Description = app.Description;
            DisplayName = app.DisplayName;
            Id = app.Id;
            IsFree = app.IsFree;
            Name = app.Name;
            PriceDescription = app.PriceDescription;
            Status = app.Status;
            ManageUrl = app.ManageUrl;
            UninstallAppPrompt = app.UninstallAppPrompt;
            UninstallAppUrl = app.UninstallAppUrl;
        }

        public String CategoryName { get; set; }
        public String Description { get; set; }
        public String DisplayName { get; set; }
        public Guid Id { get; set; }
        public Boolean IsFree { get; set; }
        public String Name { get; set; }
        public String PriceDescription { get; set; }
        public ApplicationStatus Status { get; set; }

        public String ManageUrl { get; set; }
        /// <summary>
        /// 默认提示语：
        /// 你的应用很棒，请留步！只要勾选下面的选项，就可以按照你的需求卸载{0}： 
        /// 提交后你可以在应用市场重新安装{0}
        /// </summary>
        public String UninstallAppPrompt { get; set; }
        /// <summary>
        /// 应用卸载的回调地址
        /// </summary>
        public String UninstallAppUrl { get; set; }

        /// <summary>
        /// 提供应用管理功能
        /// </summary>
        public Boolean SupportManage
        {
            // True only when ManageUrl has non-whitespace text; a null, empty or whitespace-only
            // URL means there is no management link.
            get { return !String.IsNullOrWhiteSpace(ManageUrl); }
        }
    }
}

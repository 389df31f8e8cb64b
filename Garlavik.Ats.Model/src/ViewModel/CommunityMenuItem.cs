using System;

namespace Garlavik.Ats.Model.ViewModel
{
    /// <summary>
    /// 社区下载资料(主要文档)
    /// </summary>
    public class CommunityDwnFile
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int Id { set; get; }
        /// <summary>
        /// 社区菜单分类Id
        /// </summary>
        public int MenuItemId { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
        public String Path { set; get; }
        /// <summary>
        /// 文件名称
        /// </summary>
        public String FileName { set; get; }
        /// <summary>
        /// 文件描述
        /// </summary>
        public String FileInfo { set; get; }
        /// <summary>
        /// 文件后缀
        /// </summary>
        public String FileExtension { set; get; }
        /// <summary>
        /// 是否需要登录
        /// </summary>
        public bool NeedLogin { get; set; }
    }

    /// <summary>
    /// 社区菜单分类
    /// </summary>
    public class CommunityMenuItem
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 中文名
        /// </summary>
        public string CnName { get; set; }
        /// <summary>
        /// 英文名
        /// </summary>
        public string EnName { get; set; }
    }
}

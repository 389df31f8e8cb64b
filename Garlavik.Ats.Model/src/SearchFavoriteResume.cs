using System;
namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 搜索收藏夹简历
    /// </summary>
    public class SearchFavoriteResume
    {
        /// <summary>
        /// Daldezo_Resmue.UserResume.Id
        /// </summary>
        public Int32 Id { get; set; }
        /// <summary>
        /// Wais全文搜索条目Id(pk)
        /// </summary>
        public String ResumeDocId { get; set; }
        /// <summary>
        /// 收藏夹Hirede_Resume.Favorite.Id
        /// </summary>
        public Int32 FavoriteId { get; set; }
        /// <summary>
        /// 收藏人
        /// </summary>
        public String AddedBy { get; set; }
        /// <summary>
        /// 收藏时间
        /// </summary>
        public DateTime AddedDate { get; set; }
        /// <summary>
        /// 企业Id
        /// </summary>
        public Int32 EmployerId { get; set; }
    }
}

/*
 * Holds one user's resume record with no behaviour of its own: its owner, Chinese and English
 * completion values, creation and refresh times, search status and view count.
 */
using System;

namespace Garlavik.Portal.Model
{
    public class UserResume
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int Completion { get; set; }
        public int CompletionEn { get; set; }
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// 简历刷新时间
        /// </summary>
        public DateTime UpdateDate { get; set; }
        /// <summary>
        /// 简历状态
        /// </summary>
        public int SearchStatus { get; set; }
        /// <summary>
        /// 简历查看次数
        /// </summary>
        public int BrowseCount { get; set; }
    }
}

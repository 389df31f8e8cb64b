/*
 * Holds one job's refresh record for a target site: the site, the job's id and title there, when
 * it was last refreshed, and its expiry date.
 */
using System;

namespace Garlavik.Ats.Model
{
    [Serializable]
    public sealed class JobPostRefreshKey
    {
        public int Id { get; set; }
        public int JobId { get; set; }
        public string TargetSite { get; set; }
        public string TargetId { get; set; }
        public string Title { get; set; }
        public DateTime LatestRefreshDate { get; set; }

        /// <summary>
        /// 通过此回写长期到期时间
        /// </summary>
        public DateTime ExpiredDate { get; set; }
    }
}

using Garlavik.Daldezo.Services.DataContracts.Recruiting;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位发布参数
    /// </summary> 
    public class JobHiPostParameter
    {
        /// <summary>
        /// 职位发布参数
        /// </summary>
        public Job Job { get; set; }

        /// <summary>
        /// 招聘职位
        /// </summary>
        public Garlavik.Daldezo.Services.DataContracts.Recruiting.Job RecruitingJob { get; set; }

        /// <summary>
        /// 职位要发布的平台
        /// </summary> 
        public Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard JobBoard { get; set; }

    }
}

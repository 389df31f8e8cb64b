/*
 * Serializable link row that pairs one job id with one job type id. Job.JobTypes holds these rows.
 */
using System;

namespace Garlavik.Ats.Model
{
    ///<summary>
    /// 职位的类型表
    ///</summary>
    [Serializable]
    public class JobJobtype
    {
        public virtual int Id { get; set; }
        public virtual int JobId { get; set; }
        public virtual int JobtypeId { get; set; } 
    }
}

/*
 * Serializable link row that pairs one job id with one job function id. Job.JobFunctions holds
 * these rows.
 */
using System;

namespace Garlavik.Ats.Model
{
    ///<summary>
    /// 职位的职能表
    ///</summary>
    [Serializable]
    public class JobJobfunction
    {
        public virtual int Id { get; set; }
        public virtual int JobId { get; set; }
        public virtual int JobfunctionId { get; set; } 
    }
}

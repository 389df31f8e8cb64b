/*
 * Links one job to one responsible user, stored as UsyId and UsyName next to the job id.
 */
using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位负责人
    /// </summary>
    [Serializable]
    public class JobRecruiter
    {
        public virtual int Id { get; set; }
        public virtual Int32 JobId { get; set; }
        public virtual Int32 UsyId { get; set; }
        public virtual String UsyName { get; set; }
    }
}

/*
 * Pairs a job with a recruit type and gives the pair value equality, so two instances match when
 * both numbers match.
 */
using System;

namespace Garlavik.Ats.Model
{
    [Serializable]
    public class JobRecruitType
    {
        public virtual Int32 JobId { get; set; }

        public virtual Int32 RecruitType { get; set; }

        /// <summary>
        /// Returns false for null or for any object that is not a JobRecruitType; otherwise true
        /// only when JobId and RecruitType both match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            JobRecruitType d = obj as JobRecruitType;
            if (d == null)
            {
                return false;
            }
            int p = d.JobId;
            if (p.Equals(JobId))
            {
                return d.RecruitType.Equals(RecruitType);
            }
            return false;
        }

        /// <summary>
        /// XOR of the two numbers, so equal pairs hash equal; swapped pairs such as (3,5) and (5,3)
        /// share hash 6, but Equals still tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return JobId ^ RecruitType;
        }
    }
}

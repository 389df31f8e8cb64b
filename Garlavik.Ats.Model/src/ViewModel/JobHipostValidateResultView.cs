/*
 * Holds the result of a posting check for a job on a site, with the posted date and a derived
 * CanPost.
 */
using System;

namespace Garlavik.Ats.Model.ViewModel
{
    [Serializable]
    public class JobHiPostValidateResultView
    {
        public HiPostStatus Status { get; set; }

        public Boolean CanPost
        {
            // True only for None or PostedInSeveralDays; any other status blocks posting.
            get { return Status == HiPostStatus.None || Status == HiPostStatus.PostedInSeveralDays; }
        }

        public Job Job { get; set; }

        public String Site { get; set; }

        public DateTime PostedDate { get; set; }
    }
}

/*
 * Records one posting attempt for a site: its result text, failure reason and creation time.
 */
using System;

namespace Garlavik.Ats.Model
{
    public class JobHipostResult
    {
        public string Site { get; set; }
        public string Result { get; set; }
        public string FailedReason { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}

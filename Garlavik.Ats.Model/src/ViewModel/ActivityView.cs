/*
 * Carries an activity's id, title, ActiveTime and EndTime for display.
 */
using System;

namespace Garlavik.Ats.Model.ViewModel
{
    public class ActivityView
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public DateTime ActiveTime { get; set; }
        public DateTime EndTime { get; set; }
    }
}

/*
 * Logs a meeting invitation mail: organizer, attendee, topic, place, time span and a send counter.
 * It also gives fixed-format text versions of the start and end times.
 */
using System;

namespace Garlavik.Ats.Model
{
    public class MeetingMailHistory
    {
        public int Id { get; set; }

        public string Guid { get; set; }

        public string OrganizerName { get; set; }

        public string OrganizerMail { get; set; }

        public string AttendeeMail { get; set; }

        public string Topic { get; set; }

        public string Place { get; set; }

        public DateTime StartDate { get; set; }

        public string StartDateStr
        {
            // The custom format gives a 24-hour clock with zero padding, so 9:05 pm shows as
            // 21:05. The colon is the culture's time separator, so it can differ under some
            // cultures.
            get { return this.StartDate.ToString("yyyy-MM-dd HH:mm"); }
        }

        public DateTime EndDate { get; set; }

        public string EndDateStr
        {
            // Uses the same format as StartDateStr, so both times line up when shown together.
            get { return this.EndDate.ToString("yyyy-MM-dd HH:mm"); }
        }

        public string Summary { get; set; }

        public int CreatedBy { get; set; }

        public int SendNumber { get; set; }
    }
}

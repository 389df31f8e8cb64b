/*
 * Saved copy of one sent mail for an employer: mail type, recipient lists, subject, body and
 * creator details.
 */
using System;

namespace Garlavik.Ats.Model
{
    public class MailHistory
    {
        public int EmployerId { get; set; }
        public int Id { get; set; }
        public string MailType { get; set; }
        public string To { get; set; }
        public string Cc { get; set; }
        public string BCC { get; set; }
        public string Form { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}

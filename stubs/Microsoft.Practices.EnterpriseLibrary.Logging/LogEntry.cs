// Stand-in for Enterprise Library Logging's LogEntry (not served by any registry): the fields 019 and 009 set.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// TimeStamp is set from local time here, while Enterprise Library stamps entries in UTC.
    /// </summary>
    public class LogEntry
    {
        public LogEntry()
        {
            Categories = new List<string>();
            Severity = TraceEventType.Information;
            TimeStamp = DateTime.Now;
            Title = string.Empty;
        }

        public object Message { get; set; }
        public ICollection<string> Categories { get; set; }
        public int Priority { get; set; }
        public int EventId { get; set; }
        public TraceEventType Severity { get; set; }
        public string Title { get; set; }
        public DateTime TimeStamp { get; set; }

        public override string ToString()
        {
            return string.Format("{0} [{1}] {2}: {3}", TimeStamp, string.Join(", ", Categories), Severity, Message);
        }
    }
}

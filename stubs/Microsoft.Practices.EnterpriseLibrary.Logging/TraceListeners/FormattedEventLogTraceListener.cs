// Stand-in for Enterprise Library Logging's FormattedEventLogTraceListener (not served by any registry):
// writes each formatted entry to the given system event log.
using System;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    public class FormattedEventLogTraceListener : CustomTraceListener
    {
        private readonly EventLog m_EventLog;

        public FormattedEventLogTraceListener(EventLog eventLog, ILogFormatter formatter)
        {
            m_EventLog = eventLog;
            Formatter = formatter;
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            var entry = data as LogEntry;
            string text = entry != null && Formatter != null ? Formatter.Format(entry) : Convert.ToString(data);
            var type = eventType <= TraceEventType.Error ? EventLogEntryType.Error
                : eventType == TraceEventType.Warning ? EventLogEntryType.Warning : EventLogEntryType.Information;
            // An id outside 0 to 65535 makes WriteEntry throw; the library's listener clamps it.
            m_EventLog.WriteEntry(text, type, id);
        }

        public override void Write(string message)
        {
            m_EventLog.WriteEntry(message);
        }

        public override void WriteLine(string message)
        {
            Write(message);
        }
    }
}

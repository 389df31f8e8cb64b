// Stand-in for Enterprise Library Logging's LogWriter (not served by any registry). An entry goes to the
// listeners of each of its categories' sources whose level lets its severity through, to the Unprocessed
// special source when none of its categories has a source, and always to AllEvents. A listener that throws
// is reported to LoggingErrorsAndWarnings.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogWriter : IDisposable
    {
        private readonly LoggingConfiguration m_Configuration;

        public LogWriter(LoggingConfiguration configuration)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            m_Configuration = configuration;
        }

        public void Write(object message, string category)
        {
            var entry = new LogEntry { Message = message };
            entry.Categories.Add(category ?? m_Configuration.DefaultSource);
            Write(entry);
        }

        public void Write(LogEntry entry)
        {
            // No configured filters, such as a priority filter, are checked before writing, unlike
            // Enterprise Library.
            if (!m_Configuration.IsLoggingEnabled)
                return;
            if (entry.Categories.Count == 0 && m_Configuration.DefaultSource != null)
                entry.Categories.Add(m_Configuration.DefaultSource);

            bool processed = false;
            foreach (var category in entry.Categories)
            {
                LogSource source;
                if (category != null && m_Configuration.LogSources.TryGetValue(category, out source))
                {
                    processed = true;
                    Trace(source, entry);
                }
            }
            // Enterprise Library can also log a warning to LoggingErrorsAndWarnings when no
            // category matches; this stub never does.
            if (!processed)
                Trace(m_Configuration.SpecialSources.Unprocessed, entry);
            Trace(m_Configuration.SpecialSources.AllEvents, entry);
        }

        private void Trace(LogSource source, LogEntry entry)
        {
            if (((int)source.Level & (int)entry.Severity) == 0)
                return;
            foreach (var listener in source.Listeners)
            {
                try
                {
                    lock (listener)
                    {
                        listener.TraceData(new TraceEventCache(), source.Name, entry.Severity, entry.EventId, entry);
                        if (source.AutoFlush)
                            listener.Flush();
                    }
                }
                catch (Exception ex)
                {
                    if (source == m_Configuration.SpecialSources.LoggingErrorsAndWarnings)
                        continue;
                    var error = new LogEntry { Message = "Listener " + listener.Name + " failed: " + ex, Severity = TraceEventType.Error };
                    error.Categories.Add(m_Configuration.SpecialSources.LoggingErrorsAndWarnings.Name);
                    Trace(m_Configuration.SpecialSources.LoggingErrorsAndWarnings, error);
                }
            }
        }

        public void Dispose()
        {
            var listeners = new HashSet<TraceListener>();
            foreach (var source in m_Configuration.AllSources())
                listeners.UnionWith(source.Listeners);
            foreach (var listener in listeners)
                listener.Dispose();
        }
    }
}

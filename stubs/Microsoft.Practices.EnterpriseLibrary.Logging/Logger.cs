// Stand-in for Enterprise Library Logging's static Logger (not served by any registry). Its writer is built
// once from the application's <loggingConfiguration> section (see Configuration/LoggingSettings.cs); without
// that section entries go nowhere.
using System.Configuration;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public static class Logger
    {
        private static readonly object s_Sync = new object();
        private static LogWriter s_Writer;

        public static LogWriter Writer
        {
            get
            {
                lock (s_Sync)
                {
                    if (s_Writer == null)
                    {
                        var configuration = ConfigurationManager.GetSection(LoggingSettings.SectionName) as LoggingConfiguration;
                        s_Writer = new LogWriter(configuration ?? new LoggingConfiguration());
                    }
                    return s_Writer;
                }
            }
        }

        public static void Write(LogEntry entry)
        {
            Writer.Write(entry);
        }

        public static void Write(object message, string category)
        {
            Writer.Write(message, category);
        }

        public static void Write(object message, string category, int priority, int eventId, TraceEventType severity)
        {
            var entry = new LogEntry { Message = message, Priority = priority, EventId = eventId, Severity = severity };
            entry.Categories.Add(category);
            Writer.Write(entry);
        }
    }
}

// Stand-in for Enterprise Library Logging's LoggingConfiguration, LogSource and SpecialSources (not served by
// any registry). Listeners added as asynchronous are written in line, in the caller's thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LoggingConfiguration
    {
        public LoggingConfiguration()
        {
            IsLoggingEnabled = true;
            LogSources = new Dictionary<string, LogSource>(StringComparer.OrdinalIgnoreCase);
            SpecialSources = new SpecialSourcesConfiguration();
        }

        public string DefaultSource { get; set; }
        public bool IsLoggingEnabled { get; set; }
        public IDictionary<string, LogSource> LogSources { get; private set; }
        public SpecialSourcesConfiguration SpecialSources { get; private set; }

        public LogSource AddLogSource(string name, SourceLevels level, bool autoFlush)
        {
            var source = new LogSource(name) { Level = level, AutoFlush = autoFlush };
            LogSources[name] = source;
            return source;
        }

        internal IEnumerable<LogSource> AllSources()
        {
            foreach (var source in LogSources.Values)
                yield return source;
            yield return SpecialSources.AllEvents;
            yield return SpecialSources.Unprocessed;
            yield return SpecialSources.LoggingErrorsAndWarnings;
        }
    }

    public class SpecialSourcesConfiguration
    {
        public SpecialSourcesConfiguration()
        {
            AllEvents = new LogSource("All Events");
            Unprocessed = new LogSource("Unprocessed Category");
            LoggingErrorsAndWarnings = new LogSource("Logging Errors & Warnings");
        }

        public LogSource AllEvents { get; private set; }
        public LogSource Unprocessed { get; private set; }
        public LogSource LoggingErrorsAndWarnings { get; private set; }
    }

    public class LogSource
    {
        public LogSource(string name)
        {
            Name = name;
            Level = SourceLevels.All;
            AutoFlush = true;
            Listeners = new List<TraceListener>();
        }

        public string Name { get; private set; }
        public SourceLevels Level { get; set; }
        public bool AutoFlush { get; set; }
        public List<TraceListener> Listeners { get; private set; }

        public LogSource AddTraceListener(TraceListener listener)
        {
            Listeners.Add(listener);
            return this;
        }

        public LogSource AddAsynchronousTraceListener(TraceListener listener, int bufferSize)
        {
            // The bufferSize argument is ignored, as the listener is added as a plain synchronous
            // one.
            return AddTraceListener(listener);
        }
    }
}

/*
 * Writes Enterprise Library log output to the console. TraceData applies the optional filter,
 * formats a LogEntry through the Formatter when one is set, or falls back to ToString, and passes
 * the text to WriteLine, which follows each message with a dashed separator.
 */
namespace Garlavik.Infrastructure.Logging.EnterpriseLibrary
{
    using System;
    using System.Diagnostics;
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
    using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

    public class ConsoleTraceListener : CustomTraceListener
    {
        /// <summary>
        /// A null argument leaves the Formatter inherited from the base class as it was.
        /// </summary>
        public ConsoleTraceListener(ILogFormatter formatter = null)
        {
            if (formatter != null)
            {
                Formatter = formatter;
            }
        }

        public override void Write(string message)
        {
            Console.Write(message);
        }

        public override void WriteLine(string message)
        {
            Console.WriteLine(message);
            // Only WriteLine adds the footer, so text sent through Write alone is not delimited.
            Console.WriteLine(ConstStrings.Footer);
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            if (Filter != null)
            {
                if (!Filter.ShouldTrace(eventCache, source, eventType, id, null, null, data, null))
                {
                    return;
                }
            }

            // Objects other than LogEntry skip the formatter, because Format accepts only a
            // LogEntry.
            if (!(data is LogEntry))
            {
                WriteLine(data.ToString());
                return;
            }

            if (Formatter != null)
            {
                WriteLine(Formatter.Format((LogEntry) data));
                return;
            }

            WriteLine(data.ToString());
        }
    }
}

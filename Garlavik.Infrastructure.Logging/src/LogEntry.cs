/*
 * Holds one log record: every shorter constructor chains into the four-argument one, which rejects
 * a null message, assigns a new Guid id and defaults the category from the severity.
 */
using System;

namespace Garlavik.Infrastructure.Logging {
    public class LogEntry {
        /// <summary>
        /// Severity defaults to Information, so the category becomes "Information".
        /// </summary>
        public LogEntry(string message)
            : this(message, null, LogSeverity.Information, null) {
        }

        public LogEntry(string message, string category)
            : this(message, category, LogSeverity.Information, null) {
        }

        public LogEntry(string message, LogSeverity severity, Exception ex = null)
            : this(message, null, severity, ex) {
        }

        public LogEntry(string message, string category, LogSeverity severity, Exception ex = null) {
            if (message == null)
                throw new ArgumentNullException("message");

            Id = Guid.NewGuid();
            Message = message;
            // A null category takes the enum member's name; for example, LogSeverity.Warning gives
            // "Warning".
            Category = category ?? severity.ToString();
            Severity = severity;
            Exception = ex;
        }

        public Guid Id { get; set; }
        public string Message { get; set; }
        public string Category { get; set; }
        public LogSeverity Severity { get; set; }
        public Exception Exception { get; set; }
    }
}

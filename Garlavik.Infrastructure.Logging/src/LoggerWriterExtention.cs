using System;
using System.Threading.Tasks;

namespace Garlavik.Infrastructure.Logging{
	/// <summary>
	/// A simple static wrapper to quickly log messages without needing to pipeline the code.
	/// </summary>
	public static class LoggerWriterExtention {

		/// <summary>
		/// Logs a message to the specified logger as verbose.
		/// </summary>
		public static Task WriteVerbose(this ILoggerWriter logger, string format, params object[] args) {
			// string.Format runs even when args is empty, so literal braces must be doubled. A
			// placeholder index with no matching argument throws FormatException before anything
			// is written.
			return logger.Write(new LogEntry(string.Format(format, args), LogSeverity.Verbose));
		}

		/// <summary>
		/// Logs a message to the specified logger as informational.
		/// </summary>
        public static Task WriteInformation(this ILoggerWriter logger, string format, params object[] args){
            return logger.Write(new LogEntry(string.Format(format, args), LogSeverity.Information));
        }

		/// <summary>
		/// Logs a message to the specified logger as a warning.
		/// </summary>
        public static Task WriteWarning(this ILoggerWriter logger, string format, Exception ex = null, params object[] args) {
            return logger.Write(new LogEntry(string.Format(format, args), LogSeverity.Warning, ex));
        }

		/// <summary>
		/// Logs a message to the specified logger as an error.
		/// </summary>
		/// <remarks>This WILL propergate the exception to its system.</remarks>
        public static Task WriteError(this ILoggerWriter logger, string format, Exception ex = null, params object[] args) {
            return logger.Write(new LogEntry(string.Format(format, args), LogSeverity.Error, ex));
        }

		/// <summary>
		/// Logs a message to the specified logger as a critical event.
		/// </summary>
		/// <remarks>This WILL propergate the exception to its system.</remarks>
        public static Task WriteCritical(this ILoggerWriter logger, string format, Exception ex = null, params object[] args){
			return logger.Write(new LogEntry(string.Format(format, args), LogSeverity.Critical, ex));
      
      }
	}
}

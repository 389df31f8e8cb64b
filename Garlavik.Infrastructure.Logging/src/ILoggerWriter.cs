using System;
using System.Threading.Tasks;

namespace Garlavik.Infrastructure.Logging
{
    /// <summary>
    /// A writer of log entries, as the Logger and the LoggerWriterExtention methods use it.
    /// </summary>
    public interface ILoggerWriter : IDisposable
    {
        /// <summary>
        /// Logs the entry asynchronously.
        /// </summary>
        Task Write(LogEntry entry);
    }
}

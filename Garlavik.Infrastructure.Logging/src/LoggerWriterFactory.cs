using System;
using Garlavik.Infrastructure.Logging.EnterpriseLibrary;

namespace Garlavik.Infrastructure.Logging{
    /// <summary>
    /// Provides static methods for managing the log writer handling requests.
    /// </summary>
    public static class LoggerWriterFactory{
        /// <summary>
        /// Shared writer behind the static Logger. It starts as a LoggerWriter over the default
        /// configuration: one daily rolling file per severity category.
        /// </summary>
        private static ILoggerWriter _DefaultLogger;

        static LoggerWriterFactory() {
            _DefaultLogger = new LoggerWriter(LoggerConfigurationFactory.Create());
        }

        internal static ILoggerWriter Default{
            get { return _DefaultLogger; }
            // Null is rejected. The old writer is not disposed here; whoever replaces it owns
            // that.
            set{
                if (value == null)
                    throw new ArgumentNullException("value");

                _DefaultLogger = value;
            }
        }

        /// <summary>
        /// Disposes the current writer before swapping. Anyone still holding the old reference
        /// keeps a disposed writer.
        /// </summary>
        internal static void ResetDefaultLogger() {
            _DefaultLogger.Dispose();
            _DefaultLogger = new LoggerWriter(LoggerConfigurationFactory.Create());
        }

        /// <summary>
        /// Creates a new instance of an <see cref="ILoggerWriter"/> according to the provided configuration.
        /// </summary>
        public static ILoggerWriter Create(LoggerOption option) {
            // With no option or a blank name, the shared default instance is returned, not a new
            // one, so callers must not dispose it.
            if (option == null || string.IsNullOrWhiteSpace(option.LoggerName))
                return _DefaultLogger;

            var config = LoggerConfigurationFactory.Create(option);
            return new LoggerWriter(config);
        }
    }
}

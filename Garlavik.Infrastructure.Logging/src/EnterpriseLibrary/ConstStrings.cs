/*
 * Holds the fixed strings for logging setup: log file path parts, a date pattern, a message
 * template, an event log name, and the console footer that the static constructor builds.
 */
namespace Garlavik.Infrastructure.Logging.EnterpriseLibrary
{
    static class ConstStrings
    {
        public static readonly string Footer;

        public const string APPLICATION_CONFIGURATION_FAILED = "Logging configuration failed: no logger option was given.";
        // Log files are Logs/<category or logger name>.log under the application's folder.
        public const string LOG_FILE_TEMPLATE = "Logs/";
        public const string LOG_FILE_EXTENSTION = ".log";
        public const string TIMESTAMP_TEMPLATE = "yyyy-MM-dd";
        public const string SIMPLY_FORMAT = "{timestamp} [{category}] {message}";
        public const string UNPROCESSED_LOG_FILE = "Logs/Unprocessed.log";
        public const string LOG_TRACE_LISTENER_FOOTER = "";
        public const string EVENT_LOG_TRACE_LISTENER = "Application";

        static ConstStrings()
        {
            // Footer is 1392 hyphens, built once before the class is first used.
            Footer = new string('-', 1392);
        }
    }
}

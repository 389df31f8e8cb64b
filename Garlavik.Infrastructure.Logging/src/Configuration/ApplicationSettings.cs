using System.Configuration;

namespace Garlavik.Infrastructure.Configuration
{
    /// <summary>
    /// The application's settings, read from appSettings.
    /// </summary>
    public class ApplicationSettings
    {
        private static readonly ApplicationSettings _Current = new ApplicationSettings();

        public static ApplicationSettings Current
        {
            get { return _Current; }
        }

        public ApplicationSettings()
        {
            LoggingSettings = new LoggingSettings();
        }

        public LoggingSettings LoggingSettings { get; private set; }
    }

    /// <summary>
    /// Logging settings: appSetting "EnabledConsoleTraceListener" (true or false; absent leaves it null).
    /// </summary>
    public class LoggingSettings
    {
        public LoggingSettings()
        {
            bool enabled;
            if (bool.TryParse(ConfigurationManager.AppSettings["EnabledConsoleTraceListener"], out enabled))
                EnabledConsoleTraceListener = enabled;
        }

        public bool? EnabledConsoleTraceListener { get; private set; }
    }
}

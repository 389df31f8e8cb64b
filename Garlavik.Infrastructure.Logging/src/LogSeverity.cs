namespace Garlavik.Infrastructure.Logging
{
    /// <summary>
    /// Severity of a log entry; each one is written under its own category.
    /// </summary>
    public enum LogSeverity
    {
        Verbose,
        Information,
        Warning,
        Error,
        Critical
    }
}

// Stand-in for Enterprise Library Logging's ILogFormatter and TextFormatter (not served by any registry).
// The template's tokens {timestamp}, {category}, {severity}, {message}, {title}, {eventid}, {priority},
// {newline} and {tab} are replaced by the entry's values.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }

    public class TextFormatter : ILogFormatter
    {
        public TextFormatter(string template)
        {
            Template = string.IsNullOrEmpty(template) ? "{timestamp} [{category}] {severity}: {message}" : template;
        }

        public string Template { get; private set; }

        public string Format(LogEntry log)
        {
            return Template
                .Replace("{timestamp}", log.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"))
                .Replace("{category}", string.Join(", ", log.Categories))
                .Replace("{severity}", log.Severity.ToString())
                .Replace("{title}", log.Title)
                .Replace("{eventid}", log.EventId.ToString())
                .Replace("{priority}", log.Priority.ToString())
                .Replace("{newline}", Environment.NewLine)
                .Replace("{tab}", "\t")
                .Replace("{message}", Convert.ToString(log.Message));
        }
    }
}

// Stand-in for Enterprise Library Logging's FlatFileTraceListener (not served by any registry). Each entry
// is appended to the file as header, formatted entry and footer lines; a relative file name is taken from
// the application's base folder, and missing folders are made.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    public class FlatFileTraceListener : CustomTraceListener
    {
        private readonly string m_Header;
        private readonly string m_Footer;

        public FlatFileTraceListener(string fileName, string header, string footer, ILogFormatter formatter)
        {
            FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            m_Header = header;
            m_Footer = footer;
            Formatter = formatter;
        }

        public string FileName { get; private set; }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            if (Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, null, null, data, null))
                return;
            var entry = data as LogEntry;
            string text = entry != null && Formatter != null ? Formatter.Format(entry) : Convert.ToString(data);
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(m_Header))
                sb.AppendLine(m_Header);
            sb.AppendLine(text);
            if (!string.IsNullOrEmpty(m_Footer))
                sb.AppendLine(m_Footer);
            Write(sb.ToString());
        }

        public override void Write(string message)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            BeforeWrite(Encoding.UTF8.GetByteCount(message));
            File.AppendAllText(FileName, message, new UTF8Encoding(false));
        }

        public override void WriteLine(string message)
        {
            Write(message + Environment.NewLine);
        }

        /// <summary>Called before each write with the size of the text to come.</summary>
        protected virtual void BeforeWrite(int byteCount)
        {
        }
    }
}

/*
 * A plain data object describing one log message: severity, message, title, event id, category and
 * an optional exception.
 */
using System;
using System.Diagnostics;

namespace Garlavik.Logging
{
    public sealed class LogEntry
    {
        public LogEntry() { 
            
        }

        /// <summary>
        /// Severity defaults to Information.
        /// </summary>
        private TraceEventType m_Severity = TraceEventType.Information;
        private string m_Category = DefaultCategory;

        public TraceEventType Severity
        {
            get { return m_Severity; }

            set { m_Severity = value; }
        }

        public string Message { get; set; }

        public string Title { get; set; }

        public int EvnetId { get; set; }

        /// <summary>
        /// 默认分类
        /// </summary>
        public static readonly string DefaultCategory = "General";

        public string Category {
            get { return m_Category; }

            set {
                // Category always holds a non-empty value: it starts as General, and the setter
                // rejects null or empty strings.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value", "日志类别不能为空");
                }
                
                m_Category = value;
            }
        }

        public Exception Exception { get; set; }
    }
}

/*
 * Validates log data and forwards it to the Enterprise Library static Logger as one library
 * LogEntry with a single category, stamped with the current local time. The shorter Write
 * overloads fill in a category or severity and pass everything to the five-argument Write, which
 * holds every check. The LogEntry overload writes the entry's own message first. When the entry
 * carries an exception, it then writes a second record with the same event id, title, category and
 * severity, whose message lists that exception and each inner exception in turn.
 */
using System;
using System.Diagnostics;

namespace Garlavik.Logging
{
    /// <summary>
    /// 日志记录器，将日志记录委托给entlib的静态Logger类，
    /// 优化记录异常日志的方法。
    /// </summary>
    public static class Logger
    {
        #region 公开方法
        /// <summary>
        /// 记录日志。
        /// </summary>
        /// <param name="entry">包含日志消息信息的日志实体</param>
        /// <exception cref="ArgumentNullException">当参数entry为null时</exception>
        public static void Write(LogEntry entry)
        {
            // A null entry is rejected before anything is written; checks on its fields happen
            // later, inside the five-argument Write.
            if (entry == null)
            {
                throw new ArgumentNullException("entry", "LogEntry实例对象不能为空");
            }
            // The plain message is written first, so an entry whose title or message is null or
            // empty throws here, and its exception text is never logged.
            Write(entry.EvnetId, entry.Title, entry.Message, entry.Category, entry.Severity);

            // 当发生异常时，再写入一条包含完整异常链信息的日志
            if (entry.Exception != null)
            {
                Exception ex = entry.Exception;
                var message = new System.Text.StringBuilder();
                // {3} puts a line break after the message, the source and the stack trace; a null
                // source or stack trace, as on an exception that was never thrown, formats as
                // empty text.
                message.Append(string.Format("错误消息：{0} {3} 错误源： {1} {3} 堆栈： {2} {3}", ex.Message, ex.Source, ex.StackTrace, Environment.NewLine));
                message.AppendLine();

                // Walks the InnerException chain to its end, adding one block per level; an
                // exception with two nested inner exceptions yields three blocks, outermost first.
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    message.Append(string.Format("错误消息：{0} {3} 错误源： {1} {3} 堆栈： {2} {3}", ex.Message,
                                                 ex.Source, ex.StackTrace, Environment.NewLine));
                    message.AppendLine();
                }

                Write(entry.EvnetId, entry.Title, message.ToString(), entry.Category, entry.Severity);
            }
        }

        /// <summary>
        /// 记录指定消息的日志。
        /// </summary>
        /// <param name="eventId">The event id.</param>
        /// <param name="title">标题</param>
        /// <param name="message">消息</param>
        public static void Write(int eventId, string title, string message)
        {
            // Goes through the four-argument overload, so the record gets the literal category
            // "General" and Information severity.
            Write(eventId, title, message, "General");
        }

        /// <summary>
        /// 记录指定消息的日志。
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="title">标题</param>
        /// <param name="message">消息</param>
        /// <param name="category">类别</param>
        public static void Write(int eventId, string title, string message, string category)
        {
            Write(eventId, title, message, category, TraceEventType.Information);
        }

        /// <summary>
        /// 记录指定消息的日志。
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="title">标题</param>
        /// <param name="message">消息</param>
        /// <param name="severity"></param>
        public static void Write(int eventId, string title, string message, TraceEventType severity)
        {
            // Unlike the three-argument overload, the category here comes from
            // LogEntry.DefaultCategory.
            Write(eventId, title, message, LogEntry.DefaultCategory, severity);
        }

        /// <summary>
        /// 记录指定消息的日志。
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="title">标题</param>
        /// <param name="message">消息</param>
        /// <param name="category"></param>
        /// <param name="severity"></param>
        public static void Write(int eventId, string title, string message, string category, TraceEventType severity)
        {
            // Zero is accepted as an event id; only negative ids throw.
            if (eventId < 0)
            {
                throw new ArgumentOutOfRangeException("eventId", "事件Id不能小于0");
            }

            if (string.IsNullOrEmpty(title))
            {
                throw new ArgumentNullException("title", "日志标题不能为空");
            }

            if (string.IsNullOrEmpty(message))
            {
                throw new ArgumentNullException("message", "日志消息不能为空");
            }

            // A null or empty category does not throw but falls back to LogEntry.DefaultCategory,
            // so every record carries exactly one category.
            if (string.IsNullOrEmpty(category))
            {
                category = LogEntry.DefaultCategory;
            }

            // A new library entry is built on each call, and its timestamp is DateTime.Now in
            // local time at the moment of writing.
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(
                new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry { EventId = eventId, Title = title, Message = message, Categories = { category }, Severity = severity, TimeStamp = DateTime.Now });
        }
        #endregion
    }
}

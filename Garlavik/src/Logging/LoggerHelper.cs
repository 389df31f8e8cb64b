/*
 * Writes information and exception text straight to the Enterprise Library static Logger, with
 * priority and event id both passed as 0. Information calls take a plain message, or a format
 * string with arguments, and default to InformationCategoryName at Information severity. Exception
 * calls turn the exception and its inner exceptions into text with BuildExceptionString, append an
 * optional message, and default to ExceptionCategoryName at Warning severity. The two category
 * names are static and shared by all callers: the static constructor sets them, and assigning
 * either property changes the default for every later call that omits a category.
 */
using System;
using System.Diagnostics;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Garlavik.Logging
{
    /// <summary>
    /// 此帮助类提供日志管理的功能。
    /// </summary>
    public static class LoggerHelper
    {
        #region 构造函数
        /// <summary>
        /// Runs before the class is first used, so the defaults "Exception" and "General" are in
        /// place before any overload reads them; if a property is later set to null, the overloads
        /// that use that default throw ArgumentNullException.
        /// </summary>
        static LoggerHelper()
        {
            ExceptionCategoryName = "Exception";
            InformationCategoryName = "General";
        }
        #endregion

        #region 公开属性
        /// <summary>
        /// 获取或设置异常日志的类别
        /// </summary>
        /// <value>The name of the exception category.</value>
        public static string ExceptionCategoryName { get; set; }

        /// <summary>
        /// 获取或设置普通日志的类别
        /// </summary>
        /// <value>The name of the information category.</value>
        public static string InformationCategoryName { get; set; }
        #endregion

        #region 公开方法
        /// <summary>
        /// 写系统信息日志。
        /// </summary>
        /// <param name="message">消息.</param>
        public static void WriteInfomation(string message)
        {
            WriteInfomation(message, InformationCategoryName);
        }

        /// <summary>
        /// 写系统信息日志。
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">Category.</param>
        /// <exception cref="ArgumentNullException">当参数message或category为null时</exception>
        public static void WriteInfomation(string message, string category)
        {
            // The message is logged exactly as given, with no formatting applied.
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            if (category == null)
            {
                throw new ArgumentNullException("category");
            }

            // Priority and event id are both 0, and severity is always Information whatever the
            // category.
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(message, category, 0, 0, TraceEventType.Information);
        }

        /// <summary>
        /// 写系统信息日志。
        /// </summary>
        /// <param name="format">消息源格式串</param>
        /// <param name="args">格式化参数</param>
        /// <exception cref="ArgumentNullException">当参数format为null时</exception>
        public static void WriteInfomation(string format, params object[] args)
        {
            // A call with a format and exactly one string argument binds to the two-string
            // overload instead, so WriteInfomation("User {0}", "x") logs the literal "User {0}"
            // under category "x".
            WriteInfomation(format, InformationCategoryName, args);
        }

        /// <summary>
        /// 写系统信息日志。
        /// </summary>
        /// <param name="format">消息源格式串</param>
        /// <param name="category">信息日志类别字符串。</param>
        /// <param name="args">格式化参数</param>
        /// <exception cref="ArgumentNullException">当参数format或category为null时</exception>
        public static void WriteInfomation(string format, string category, params object[] args)
        {
            // Both arguments are checked before formatting, so a null category throws even when
            // the format is valid.
            if (format == null)
            {
                throw new ArgumentNullException("format");
            }

            if (category == null)
            {
                throw new ArgumentNullException("category");
            }

            // string.Format throws FormatException when a placeholder has no matching argument,
            // for example "{1}" with one argument, and then nothing is logged.
            var message = string.Format(format, args);

            WriteInfomation(message, category);
        }

        /// <summary>
        /// 写异常日志，递归输出异常信息，直到InnerException属性为null。
        /// </summary>
        /// <param name="message">异常相关消息.</param>
        /// <param name="ex">异常类实例.</param>
        /// <exception cref="ArgumentNullException">当参数message或ex为null时</exception>
        public static void WriteException(string message, Exception ex)
        {
            // Only null is rejected here; an empty message passes and is simply not appended
            // later.
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }

            WriteException(message, ex, ExceptionCategoryName, TraceEventType.Warning);
        }

        /// <summary>
        /// 写异常日志。
        /// </summary>
        /// <param name="ex">需要写入日志的异常对象</param>
        /// <exception cref="ArgumentNullException">当参数ex为null时</exception>
        public static void WriteException(Exception ex)
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }

            // With a null message, the logged text is the exception chain alone.
            WriteException((string)null, ex, ExceptionCategoryName, TraceEventType.Warning);
        }

        /// <summary>
        /// 写异常日志。
        /// </summary>
        /// <param name="ex">写入日志的异常对象。</param>
        /// <param name="category">异常日志类型</param>
        /// <param name="eventType">异常日志的优先级</param>
        public static void WriteException(Exception ex, string category, TraceEventType eventType)
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }

            WriteException(null, ex, category, eventType);
        }

        /// <summary>
        /// 写异常日志。
        /// </summary>
        /// <param name="message">异常消息.</param>
        /// <param name="ex">异常类实例.</param>
        /// <param name="category">异常日志类别</param>
        /// <param name="eventType">异常日志优先级</param>
        public static void WriteException(string message, Exception ex, string category, TraceEventType eventType)
        {
            // Only a null category throws; an empty one is passed on to the library as it is.
            if (category == null)
            {
                throw new ArgumentNullException("category");
            }

            // Either the message or the exception may be missing, but not both; a null ex with a
            // message gives an empty exception string, so the record is a line break followed by
            // the message.
            if (string.IsNullOrEmpty(message) && ex == null)
            {
                throw new ArgumentException("message为null或空字符串时ex不能为null");
            }

            string exceptionString = BuildExceptionString(ex);

            if (!string.IsNullOrEmpty(message))
            {
                // The message goes after the exception text; one exception with the message "save
                // failed" logs its message, its stack trace, blank lines, then "save failed".
                exceptionString = exceptionString + Environment.NewLine + message;
            }

            // Unlike the information path, severity here is the caller's eventType, Warning by
            // default, while priority and event id stay 0.
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(exceptionString, category, 0, 0, eventType);
        }

        /// <summary>
        /// 生成异常对象信息输出字符串，递归输出异常信息，直到InnerException属性为null。
        /// </summary>
        /// <param name="ex">异常对象</param>
        public static string BuildExceptionString(Exception ex)
        {
            var sb = new StringBuilder();

            // Each level adds three lines, outermost first: message, stack trace and an empty
            // line; an exception with one inner exception gives six lines, and null input returns
            // an empty string.
            while (ex != null)
            {
                sb.AppendLine(ex.Message);
                sb.AppendLine(ex.StackTrace);
                sb.AppendLine();
                ex = ex.InnerException;
            }

            return sb.ToString();
        }
        #endregion
    }
}

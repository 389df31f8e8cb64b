/*
 * Builds multi-line log text for an exception. BuildExceptionMessage formats the caller's message
 * and then passes the same builder to AppendExceptionToMessage. That method walks the
 * InnerException chain, writing a block for each exception in turn. Each block holds a separator
 * line, a header, the message, the stack trace and the Data entries.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Garlavik.Infrastructure.Logging
{
    internal class LoggerHelper
    {
        /// <summary>
        /// Set once to twenty spaces by the static constructor; stored as object, so each use casts
        /// it back to string.
        /// </summary>
        private static readonly object _ExceptionMessageSeparator;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static LoggerHelper()
        {
            _ExceptionMessageSeparator = new string(' ', 20);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string BuildExceptionMessage(string format, Exception ex, params object[] args)
        {
            var sb = new StringBuilder();
            // Placeholders in format are filled from args, and the exception blocks start on the
            // next line.
            sb.AppendFormat(format, args);
            sb.AppendLine();
            AppendExceptionToMessage(sb, ex);
            return sb.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AppendExceptionToMessage(StringBuilder sb, Exception ex)
        {
            int exLevel = 0;
            while (null != ex)
            {
                // Indentation grows with depth: the outermost exception gets none and the third in
                // the chain gets four spaces.
                string level = new string(' ', exLevel * 2);
                sb.AppendLine((string)_ExceptionMessageSeparator);
                sb.AppendFormat("---------- INNER EXCEPTION LEVEL {0}{1} ----------" + Environment.NewLine, level, exLevel > 0 ? " (the cause)" : string.Empty);
                sb.AppendFormat("{0}{1}" + Environment.NewLine, level, ex.Message);
                sb.AppendFormat("{0}{1}" + Environment.NewLine, level, ex.StackTrace);
                sb.AppendFormat("{0}Data:" + Environment.NewLine, level);
                // A null Data is replaced by an empty Hashtable, so the loop writes no entries.
                var exData = ex.Data != null ? ex.Data : new Hashtable(0);
                foreach (DictionaryEntry entry in exData)
                {
                    sb.AppendFormat("{0}{1}: {2}" + Environment.NewLine, level, entry.Key, entry.Value);
                }
                exLevel += 1;
                // The loop ends at the first exception whose InnerException is null.
                ex = ex.InnerException;
                sb.AppendLine();
            }
        }
    }
}

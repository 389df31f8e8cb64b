/*
 * Writes timestamped log lines to an optional TextWriter set by Initialize, and always appends
 * them to a daily text file in LogDir, with exceptions going to a separate file.
 */
using System;
using System.IO;
using System.Configuration;

namespace Daldezo.ResumeParse.Service.Common
{
    public static class LogHelper
    {
        private static TextWriter OutLogWriter;

        /// <summary>
        /// Read once, when the class is first used; the app setting takes precedence over the
        /// application base directory.
        /// </summary>
        private static readonly string LogDir = ConfigurationManager.AppSettings["ResumeLogPath"] ?? AppDomain.CurrentDomain.BaseDirectory;

        public static void Initialize(TextWriter outLogWriter)
        {
            OutLogWriter = outLogWriter;
        }

        private static object lock_obj = new object();

        public static void AddLog(string log, bool isEx = false)
        {
            if (OutLogWriter != null)
            {
                var time = DateTime.Now;
                OutLogWriter.WriteLine(time.ToString() + "->" + log);
            }

            // Only the file append runs under the lock, so appends from this method happen one at
            // a time, while the TextWriter write above runs outside it.
            lock (lock_obj)
            {
                var time = DateTime.Now;
                // The file name is the date as yyyyMMdd, plus Ex for exception entries, then .txt.
                var fn = time.ToString("yyyyMMdd") + (isEx ? "Ex" : "") + ".txt";
                var path = Path.Combine(LogDir, fn);
                time = DateTime.Now;
                File.AppendAllText(path,
                    time.ToString() + "->" + log + Environment.NewLine);
            }
        }

        public static void AddLog(Exception err)
        {
            AddLog(err.ToString(), true);
        }

    }
}

/*
 * Caches one file logger per directory path. Each logger writes to a text file named after its
 * creation time and flushes after every line, so output is on disk even if the process stops.
 */
using System;
using System.Collections.Generic;

using System.IO;

namespace Garlavik.Resume.Utility
{
    public class LogUtil
    {
        private string path;
        private LogUtil(string path)
        {
            this.path = path;
            
            // Hour and minute are not zero-padded, so day 45 at 9:05 gives "45_95.txt".
            streamWriter = new System.IO.FileInfo(Path.Combine(path, string.Format("{0}_{1}{2}.txt", DateTime.Now.DayOfYear,DateTime.Now.Hour,DateTime.Now.Minute))).CreateText();
                
        }
        public static LogUtil GetLogger(string path)
        {
            try
            {
                // A missing key is detected through the thrown exception, and the new logger is
                // stored before it is returned.
                return loggers[path];
            }
            catch (KeyNotFoundException)
            {
                loggers[path] = new LogUtil(path);
                return loggers[path];
            }
        }

        public void log(string str)
        {
            streamWriter.WriteLine(str);
            streamWriter.Flush();
        }
        private static Dictionary<string, LogUtil> loggers = new Dictionary<string, LogUtil>();
        private StreamWriter streamWriter;
    }

}

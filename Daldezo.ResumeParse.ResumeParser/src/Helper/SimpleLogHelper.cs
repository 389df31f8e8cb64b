/*
 * Appends one timestamped line to a UTF-8 log file whose path comes from the application settings,
 * but only when logging is switched on there.
 */
using System;
using System.Text;
using System.IO;

namespace Daldezo.ResumeParse.ResumeParser.Helper
{
    public class SimpleLogHelper
    {
        /// <summary>
        /// 多線程の状況での使い方はまだ考慮しないと。。
        /// </summary>
        /// <param name="Message"></param>
        public static void AddLog(string Message)
        {
             StreamWriter sw = null;

                // The comparison is ordinal and case-sensitive, so a missing key or a value such
                // as "append" skips logging entirely.
                if (String.Equals(System.Configuration.ConfigurationManager.AppSettings["AddLogFileMode"], "Append"))
                {
                    // Passing true appends to an existing file or creates it.
                    sw = new System.IO.StreamWriter(System.Configuration.ConfigurationManager.AppSettings["AddLogFilePath"], true, System.Text.Encoding.UTF8);

                    try
                    {
                        // The timestamp uses the current culture's local date format.
                        sw.WriteLine(string.Format("{0} : {1}", DateTime.Now.ToString(), Message));

                    }
                    finally
                    {
                        if (sw != null)
                        {
                            sw.Dispose();
                        }

                    }


                }
       
        }
    }
}

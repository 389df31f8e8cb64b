/*
 * Appends timing statistics as tab-separated text to a file named by the TimingReportFile app
 * setting, or report.txt when that setting is blank. Appends from every instance are serialized by
 * one static lock. After each append, a file larger than 1 MiB is copied to a timestamped name and
 * deleted, so the next append starts a new file. Errors are written to the console instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;

namespace Garlavik.Diagnostics
{
    internal sealed class TextTimingLogger : ITimingLogger
    {
        private readonly string _OutputFileName;        
        private static readonly object objWriteFileLock = new object();

        internal TextTimingLogger() {

            _OutputFileName = ConfigurationManager.AppSettings["TimingReportFile"];
            if (string.IsNullOrEmpty(_OutputFileName))
            {
                _OutputFileName = "report.txt";
            }
        }

        /// <summary>
        /// This interface entry point is what Timing.PrintProfiling calls, and it writes to the
        /// configured file. Timing.PrintProfiling(string) calls the internal overload with its own
        /// file name instead.
        /// </summary>
        void ITimingLogger.Log(IEnumerable<TimingStatistics> timingStatistics) {
            Log(_OutputFileName, timingStatistics);
        }

        /// <summary>
        /// 记录时间
        /// </summary>
        internal void Log(string fileName, IEnumerable<TimingStatistics> timingStatistics) {

            try {

                lock (objWriteFileLock) {

                    File.AppendAllText(fileName, GetProfilingInfo(timingStatistics));

                    //文件长度上限 1M                    
                    var fileInfo = new FileInfo(fileName);

                    if (fileInfo.Length > 1024 * 1024) {

                        // For report.txt, the copy is named report_ plus a yyyyMMddHHmmss
                        // timestamp plus .txt, in the same directory. A bare file name has an
                        // empty directory part, so the copy lands beside the original.
                        var newPath = Path.Combine(Path.GetDirectoryName(fileName), string.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(fileName), DateTime.Now.ToString("yyyyMMddHHmmss"), Path.GetExtension(fileName)));
                        
                        File.Copy(fileName, newPath);

                        fileInfo.Delete();
                    }
                }
            } catch (Exception ex) 
            {
                // Any failure is only reported on the console, so writing the report does not
                // throw into the caller or into the timer thread.
                Console.WriteLine(ex.Message);
            }
        }

        private static string GetProfilingInfo(IEnumerable<TimingStatistics> timingStatistics) {

            var sb = new StringBuilder();

            var currentTime = DateTime.Now.ToString();

            sb.AppendLine("打印时间\t来源\t进程ID\t名称\t总耗时\t执行次数\t平均\t最大值\t最小值\t标准差");
            
            foreach (var ps in timingStatistics) {

                try
                {
                    // Each row is the print time, source and process ID, followed by the seven
                    // tab-separated fields of TimingStatistics.ToString, which together match the
                    // ten header columns. A row that fails to format is skipped.
                    sb.AppendFormat("{0}\t{1}\t{2}\t{3}\r\n", currentTime,
                        ps.Source, ps.ProcessID, ps.ToString());
                }
                catch
                {
                    
                }
            }

            // A blank line separates successive batches in the appended file.
            sb.AppendLine();

            return sb.ToString();
        }

    }
}

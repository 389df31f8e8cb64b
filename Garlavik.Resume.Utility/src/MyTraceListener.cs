/*
 * Trace listener that writes to one file per hour, named from the base path as name_yyMMddHH plus
 * the original extension. Each Write or WriteLine first compares the current hour with the hour of
 * the open file. When they differ, it closes that file and opens the file for the new hour.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Garlavik.Resume.Utility
{
    public class MyTraceListener : TraceListener
    {
        private string _fileName;
        private DateTime _currentDate;
        private StreamWriter _traceWriter;

        public MyTraceListener(string fileName)
        {
            _fileName = fileName;
            // Append mode means a restart within the same hour continues that hour's existing
            // file.
            _traceWriter = new StreamWriter(generateFilename(), true);
        }

        public override void Write(string value)
        {
            checkRollover();
            _traceWriter.Write(value);
        }

        public override void WriteLine(string value)
        {
            checkRollover();
            _traceWriter.WriteLine(value);
        }

        private string generateFilename()
        {
            DateTime now = DateTime.Now;
            // The open file's hour is stored as today plus the current hour, the same expression
            // checkRollover compares against.
            _currentDate = DateTime.Today.AddHours(now.Hour);
            return Path.Combine(Path.GetDirectoryName(_fileName),
                                Path.GetFileNameWithoutExtension(_fileName) + "_" + _currentDate.ToString("yyMMddHH") + Path.GetExtension(_fileName));
        }

        private void checkRollover()
        {
            if (_currentDate.CompareTo(DateTime.Today.AddHours(DateTime.Now.Hour)) != 0)
            {
                _traceWriter.Flush();
                _traceWriter.Close();
                _traceWriter = new StreamWriter(generateFilename(), true);
            }
        }

        /// <summary>
        /// The writer is closed only on explicit disposal, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _traceWriter.Flush();
                _traceWriter.Close();
            }
        }

        public override void Flush() {
            base.Flush();
            _traceWriter.Flush();
        }
    }
}

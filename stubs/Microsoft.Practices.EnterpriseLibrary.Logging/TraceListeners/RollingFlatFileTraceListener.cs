// Stand-in for Enterprise Library Logging's RollingFlatFileTraceListener (not served by any registry). Before
// a write the file is rolled when it would pass rollSizeKB (0: no size limit) or, with RollInterval.Day, when
// it was last written on an earlier day. The rolled file is renamed to name.<last write, timeStampPattern>.ext;
// when that name is taken it is replaced (Overwrite) or numbered (Increment). With maxArchivedFiles above 0 only
// that many rolled files are kept.
using System;
using System.IO;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    public enum RollFileExistsBehavior
    {
        Overwrite,
        Increment
    }

    public enum RollInterval
    {
        None,
        Day
    }

    public class RollingFlatFileTraceListener : FlatFileTraceListener
    {
        private readonly int m_RollSizeKB;
        private readonly string m_TimeStampPattern;
        private readonly RollFileExistsBehavior m_RollFileExistsBehavior;
        private readonly RollInterval m_RollInterval;
        private readonly int m_MaxArchivedFiles;

        public RollingFlatFileTraceListener(string fileName, string header, string footer, ILogFormatter formatter,
            int rollSizeKB, string timeStampPattern, RollFileExistsBehavior rollFileExistsBehavior,
            RollInterval rollInterval, int maxArchivedFiles)
            : base(fileName, header, footer, formatter)
        {
            m_RollSizeKB = rollSizeKB;
            m_TimeStampPattern = string.IsNullOrEmpty(timeStampPattern) ? "yyyy-MM-dd" : timeStampPattern;
            m_RollFileExistsBehavior = rollFileExistsBehavior;
            m_RollInterval = rollInterval;
            m_MaxArchivedFiles = maxArchivedFiles;
        }

        protected override void BeforeWrite(int byteCount)
        {
            var file = new FileInfo(FileName);
            if (!file.Exists || file.Length == 0)
                return;
            bool bySize = m_RollSizeKB > 0 && file.Length + byteCount > m_RollSizeKB * 1024L;
            bool byDay = m_RollInterval == RollInterval.Day && file.LastWriteTime.Date < DateTime.Now.Date;
            if (!bySize && !byDay)
                return;

            string folder = Path.GetDirectoryName(FileName);
            string name = Path.GetFileNameWithoutExtension(FileName);
            string extension = Path.GetExtension(FileName);
            string stem = Path.Combine(folder, name + "." + file.LastWriteTime.ToString(m_TimeStampPattern));
            string archive = stem + extension;
            if (File.Exists(archive))
            {
                if (m_RollFileExistsBehavior == RollFileExistsBehavior.Overwrite)
                    File.Delete(archive);
                else
                    for (int i = 1; File.Exists(archive); i++)
                        archive = stem + "." + i + extension;
            }
            File.Move(FileName, archive);

            if (m_MaxArchivedFiles > 0)
            {
                var old = new DirectoryInfo(folder).GetFiles(name + ".*" + extension)
                    .Where(f => f.FullName != FileName)
                    .OrderByDescending(f => f.LastWriteTime)
                    .Skip(m_MaxArchivedFiles);
                foreach (var f in old)
                    f.Delete();
            }
        }
    }
}

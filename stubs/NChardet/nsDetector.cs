// Stand-in for NChardet's nsDetector and nsICharsetDetectionObserver (org.mozilla.intl.chardet, not served by
// any registry). The bytes given to DoIt are kept; DataEnd hands them to UTF.Unknown and notifies the
// observer of the charset it detects. The language hint is not used: UTF.Unknown needs none.
using System.IO;
using System.Linq;
using UtfUnknown;

namespace org.mozilla.intl.chardet
{
    public interface nsICharsetDetectionObserver
    {
        void Notify(string charset);
    }

    public class nsDetector
    {
        private readonly MemoryStream m_Data = new MemoryStream();
        private nsICharsetDetectionObserver m_Observer;
        private DetectionResult m_Result;

        public nsDetector(int language)
        {
        }

        public void Init(nsICharsetDetectionObserver observer)
        {
            m_Observer = observer;
        }

        public bool isAscii(byte[] data, int length)
        {
            for (int i = 0; i < length; i++)
                if (data[i] >= 0x80)
                    return false;
            return true;
        }

        /// <summary>Keeps the bytes for DataEnd; returns whether the charset is already known (never, before DataEnd).</summary>
        public bool DoIt(byte[] data, int length, bool oDontFeedMe)
        {
            m_Data.Write(data, 0, length);
            return false;
        }

        public void DataEnd()
        {
            m_Result = CharsetDetector.DetectFromBytes(m_Data.ToArray());
            if (m_Result.Detected != null && m_Observer != null)
                m_Observer.Notify(m_Result.Detected.EncodingName);
        }

        public string[] getProbableCharsets()
        {
            if (m_Result == null || m_Result.Details == null || m_Result.Details.Count == 0)
                return new[] { "nomatch" };
            return m_Result.Details.OrderByDescending(d => d.Confidence).Select(d => d.EncodingName).ToArray();
        }
    }
}

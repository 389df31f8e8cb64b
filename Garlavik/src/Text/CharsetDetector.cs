/*
 * Wraps the chardet nsDetector to guess the character encoding of bytes. Detect can be fed
 * successive chunks and reports results through the shared Notifier. Each chunk is checked for
 * pure ASCII until a non-ASCII chunk appears, and from then on data goes to the detector.
 * GetCharset ends the data, then returns ASCII, the detector's probable charsets, or the single
 * notified charset.
 */
using org.mozilla.intl.chardet;


namespace Garlavik.Text
{
		public class CharsetDetector
		{
			private nsDetector m_Detector;
			private Notifier m_Notifier = new Notifier();
			private int m_Language = 3;
			private bool m_IsAscii = true;
			public CharsetDetector() : this(DetectLanguage.SimplifiedChinese)
			{
			}

			public CharsetDetector(DetectLanguage language)
			{
				m_Language = (int) language;
				m_Detector = new nsDetector(m_Language);
				m_Detector.Init(m_Notifier);
			}

			public bool Found
			{
				get
				{
					return m_Notifier.Found;
				}
			}

			public string Charset
			{
				get
				{
					return m_Notifier.Charset;
				}
			}

			public void Detect(byte[] data, int length)
			{
				if (m_IsAscii)
				{
					// The flag never returns to true, so after one non-ASCII chunk every later
					// chunk skips this check and goes straight to the detector.
					m_IsAscii = m_Detector.isAscii(data, length);
				}
				if (!m_IsAscii)
				{
					m_Detector.DoIt(data, length, false);
				}
			}

			public string[] GetCharset()
			{
				m_Detector.DataEnd();
				if (m_IsAscii)
				{
					return new string[]{"ASCII"};
				}
				if (!m_Notifier.Found)
				{
					return m_Detector.getProbableCharsets();
				}
				return new string[]{m_Notifier.Charset};
			}

			public static string[] GetCharset(byte[] data)
			{
				CharsetDetector content = new CharsetDetector();
				content.Detect(data, data.Length);
				if (content.Found)
				{
					return new string[]{content.Charset};
				}
				return content.GetCharset();
			}
		}
	
}

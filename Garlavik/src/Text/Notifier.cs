/*
 * Observer handed to the chardet detector: Notify stores the reported charset and sets Found, and
 * CharsetDetector reads both through its matching properties.
 */
using org.mozilla.intl.chardet;


namespace Garlavik.Text
{
	
		internal sealed class Notifier:nsICharsetDetectionObserver
		{
			private bool m_Found;
			private string m_Charset = string.Empty;

			internal Notifier()
			{

			}

			public string Charset
			{
				get
				{
					return m_Charset;
				}
			}

			public bool Found
			{
				get
				{
					return m_Found;
				}
			}

			public void Notify(string charset)
			{
				m_Found = true;
				m_Charset = charset;
			}
		}
	
}

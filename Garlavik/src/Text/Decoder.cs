using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Garlavik.Text
{
	public static class Decoder
	{
		private static readonly Regex unicodeRegex = new Regex(@"\\u([0-9a-f]{4})", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		public static string DecodeFromUnicodeSequence(string s)
		{
			return unicodeRegex.Replace(s, m =>
			{
				var code = uint.Parse(m.Groups[1].Value, System.Globalization.NumberStyles.HexNumber);
				// On a little-endian machine the low two bytes come first; for example, 0041 gives
				// bytes 41 00, which Encoding.Unicode decodes as "A".
				var bytes = System.BitConverter.GetBytes(code).Take(2).ToArray();
				return Encoding.Unicode.GetString(bytes);
			});
		}
	}
}

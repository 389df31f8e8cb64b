using System.Runtime.CompilerServices;

namespace Daldezo.ResumeParse.Common.Util
{
    using System.Text;

    public class SerializationHelper
    {
        /// <summary>
        /// 此方法进行JOSN转换
        /// </summary>
        /// <param name="tmp">
        /// </param>
        /// <returns>
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReplaceLowOrderASCIICharacters(string tmp)
        {
            var stringBuilder = new StringBuilder();
            // A null input throws here; an empty input returns an empty string.
            int len = tmp.Length;
            for (int i = 0; i < len; i++)
            {
                char f = tmp[i];
                int tmpAscII = (int)f;
                // Tab (9), line feed (10) and carriage return (13) fall outside these ranges and
                // pass through unchanged; space (32) is escaped. Each escape is four hex digits,
                // e.g. \u001f.
                if (((tmpAscII >= 0) && (tmpAscII <= 8)) ||
                    ((tmpAscII >= 11) && (tmpAscII <= 12)) ||
                    ((tmpAscII >= 14) && (tmpAscII <= 32)))
                {
                    stringBuilder.AppendFormat("\\u{0:x4}", tmpAscII);
                }
                else
                {
                    stringBuilder.Append(f);
                }
            }

            return stringBuilder.ToString();
        }
    }
}

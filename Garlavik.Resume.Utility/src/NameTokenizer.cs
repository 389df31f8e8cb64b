/*
 * Splits a name into lowercase tokens. Runs of letters or digits form one token, each ideograph in
 * 0x4E00–0x9FBB becomes its own token, and every other character only ends the current run. For
 * example, "Li Wei王伟" yields li, wei, 王, 伟.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Garlavik.Resume.Utility
{
    public static class NameTokenizer
    {
        public static string[] NameTokenize(string name)
        {
            // Null, empty or all-whitespace input returns an empty array.
            if (string.IsNullOrWhiteSpace(name)) return new string[] { };

            name=name.Trim().ToLower();
            int i = 0;
            List<string> names = new List<string>();
            StringBuilder sb = new StringBuilder();
            for(; i < name.Length; i++)
            {
                char ch = name[i];
                // The ideograph test comes first because char.IsLetterOrDigit also counts
                // ideographs as letters, and they would otherwise join the current run.
                if (isChinese(ch)||!char.IsLetterOrDigit(ch))
                {
                    if (sb.Length > 0)
                    {
                        names.Add(sb.ToString());
                        sb.Clear();
                    }
                    if (isChinese(ch)) 
                    {
                        names.Add(ch.ToString());
                    }
                }
                else
                {
                    sb.Append(ch.ToString());
                }
            }
            // Emits the final run, which no separator closed.
            if (sb.Length > 0)
            {
                names.Add(sb.ToString());
            }
            return names.ToArray();
        }

        static bool isChinese(char ch) { 
            return ch>=0x4e00&&ch<=0x9fbb;
        }

        static bool isBlank(char ch)
        {
            return ch == ' ' || ch == '\t' || ch == '\n' || ch == '\r';
        }
    }
}

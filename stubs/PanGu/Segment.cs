// Stand-in for PanGu's Segment and WordInfo (Chinese word segmentation, not served by any registry), handing
// on to jieba.NET. DoSegment cuts the text line by line and gives a "\n" word between lines, so the words
// joined by spaces have exactly as many lines as the text; whitespace is dropped, punctuation kept as words.
using System;
using System.Collections.Generic;
using System.IO;
using JiebaNet.Segmenter;

namespace PanGu
{
    public class WordInfo
    {
        public WordInfo(string word)
        {
            Word = word;
        }

        public string Word { get; private set; }
    }

    public class Segment
    {
        private static readonly object s_Sync = new object();
        private static JiebaSegmenter s_Segmenter;

        /// <summary>
        /// Loads the dictionaries from the given folder of jieba resources, or, when it is empty or no folder,
        /// from Resources beside the program.
        /// </summary>
        public static void Init(string configPath)
        {
            lock (s_Sync)
            {
                ConfigManager.ConfigFileBaseDir = !string.IsNullOrEmpty(configPath) && Directory.Exists(configPath)
                    ? configPath
                    : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
                s_Segmenter = new JiebaSegmenter();
            }
        }

        public ICollection<WordInfo> DoSegment(string text)
        {
            if (s_Segmenter == null)
                Init(null);
            var words = new List<WordInfo>();
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                    words.Add(new WordInfo("\n"));
                foreach (var word in s_Segmenter.Cut(lines[i].TrimEnd('\r'), false, true))
                    if (!string.IsNullOrWhiteSpace(word))
                        words.Add(new WordInfo(word));
            }
            return words;
        }
    }
}

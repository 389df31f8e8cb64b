/*
 * Rewrites a list of Phrase objects into a new list and returns it, leaving the input list as it
 * was. Only phrases carrying a "原子" tag are examined; all others are copied through in their
 * original position. TagByRegex cuts each examined phrase around regex matches: matched text gets
 * the requested tag, text between matches becomes new phrases, and some tag names keep a phrase
 * whole. TagByCorpus and TagByCorpusReserveValue look up a named corpus in MetaData.corpusDict and
 * tag a phrase when an entry's regex matches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Util = Garlavik.Resume.NewParser.Util;

namespace Daldezo.ResumeParse.TextDivide {
    /// <summary>
    /// Tag工作器，给phrase打tag
    /// </summary>
    public static class Tagger {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static bool checkChinese(char c) {
            // Both bounds are exclusive, so the characters 0x4e00 and 0x9fa5 themselves return
            // false.
            if (c > 0x4e00 && c < 0x9fa_5)
                return true;
            return false;
        }

        /// <summary>
        /// 通过正则表达式打tag
        /// </summary>
        /// <param name="list">输入列表</param>
        /// <param name="resumeRegex">正则表达式规则</param>
        /// <param name="tagName">打tag的名字</param>
        /// <returns>打tag后的新列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<Phrase> TagByRegex(List<Phrase> list, Util.ResumeRegex resumeRegex, string tagName) {
            List<Phrase> newList = new List<Phrase>();
            Phrase pre_phrase = null;
            Phrase next_phrase = null;
            for (int i = 0; i < list.Count; i++) {
                Phrase phrase = list[i];


                if (i > 0) {
                    pre_phrase = list[i - 1];
                }
                if (i < list.Count - 1) {
                    next_phrase = list[i + 1];
                }
                // A phrase passes through untouched unless at least one of its tags contains "原子"
                // as a substring.
                if (!phrase.Tags.ToList().Exists(item => item.Contains("原子"))) { //不对打过tag的做处理
                    newList.Add(phrase);
                    continue;

                }
                // For this tag, a phrase stays whole if either neighbour already carries the
                // "教育背景开始_分句_YorN" tag.
                if (tagName.Contains("教育背景开始")) {
                    if (pre_phrase != null && pre_phrase.Tags.Contains("教育背景开始_分句_YorN")) {
                        newList.Add(phrase);
                        continue;

                    }
                    if (next_phrase != null && next_phrase.Tags.Contains("教育背景开始_分句_YorN")) {
                        newList.Add(phrase);
                        continue;
                    }

                    using (new Garlavik.Diagnostics.TimingSection("TagByRegex")) {
                        List<char> Chi = new List<char>();
                        foreach (char item in phrase.Content) {
                            if (checkChinese(item)) {
                                Chi.Add(item);
                            }
                        }
                        // A phrase with two or three Chinese characters stays whole when its
                        // space-separated pieces are at least that many and, joined, start with
                        // those characters. For example, two Chinese characters separated by a
                        // space give Chi.Count 2 and two pieces, and the joined text starts with
                        // both characters, so the phrase is kept.
                        if (Chi.Count == 3 || Chi.Count == 2) {
                            var tmp = phrase.Content.Split(" ".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (tmp.Length >= Chi.Count) {
                                if (String.Join("", tmp).StartsWith(String.Join("", Chi))) {
                                    newList.Add(phrase);
                                    continue;

                                }

                            }


                        }
                    }
                }
                if (tagName.StartsWith("项目经验开始") && IsLongPhrase(phrase.Content)) {
                    newList.Add(phrase);
                    continue;

                }

                // Long phrases are kept whole for this tag unless their first 20 characters
                // already contain two or more matches.
                if (tagName.StartsWith("EFG事件开始") && IsLongPhrase(phrase.Content) && resumeRegex.Regx.Matches(phrase.Content.Substring(0, 20)).Count < 2) {
                    newList.Add(phrase);
                    continue;
                }



                int index = 0;
                // Splitting starts at index 0, and a phrase with no match at all is kept
                // unchanged.
                var m_tmp = resumeRegex.Regx.Match(phrase.Content, index);
                if (!m_tmp.Success) {
                    newList.Add(phrase);
                    continue;
                }
                bool reachedEnd = false;
                while (true) {
                    // Text between the previous cut and this match becomes a new phrase without
                    // tagName. It is dropped if the content of a Phrase built from it is blank.
                    if (index != m_tmp.Index) {
                        string str = phrase.Content.Substring(index, m_tmp.Index - index);
                        if (!String.IsNullOrWhiteSpace(new Phrase(str).Content)) {
                            newList.Add(new Phrase(str));
                        }



                    }
                    newList.Add(new Phrase(m_tmp.Value, tagName));
                    // The cut moves past the match. For "ab2020cd" with a digit regex, the output
                    // is "ab", then "2020" tagged, then "cd".
                    index = m_tmp.Index + m_tmp.Length;
                    if (index >= phrase.Content.Length) {
                        reachedEnd = true;
                        break;
                    }
                    m_tmp = resumeRegex.Regx.Match(phrase.Content, index);
                    if (!m_tmp.Success) {
                        break;
                    }

                }

                // When the last match ends exactly at the end of the content, there is no
                // remainder to add.
                if (reachedEnd) {
                    continue;
                }

                string strfin = phrase.Content.Substring(index);
                if (!String.IsNullOrWhiteSpace(new Phrase(strfin).Content)) {
                    newList.Add(new Phrase(strfin));
                }
            }
            return newList;
        }

        /// <summary>
        /// 通过corpus打tag
        /// </summary>
        /// <param name="list">输入的列表</param>
        /// <param name="corpusName">corpus的名字</param>
        /// <param name="tagName">打tag的名字</param>
        /// <returns>打tag后的新列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<Phrase> TagByCorpus(List<Phrase> list, string corpusName, string tagName) {
            // The corpus entries are tried in list order, so the first matching entry wins.
            List<Util.ResumeCorpus> corpus = MetaData.corpusDict[corpusName];

            var newList = new List<Phrase>();
            foreach (Phrase phrase in list) {
                // Unlike TagByRegex, this check needs a tag equal to "原子", not merely one
                // containing it.
                if (!phrase.Tags.Contains("原子")) {
                    newList.Add(phrase);
                    continue;
                }

                var result = corpus.Where(c => c.Regex.IsMatch(phrase.Content)).FirstOrDefault();
                if (result != null) {
                    // The entry's Name becomes a tagged phrase, followed by the pieces of the
                    // content left after removing every occurrence of Name, with empty pieces
                    // skipped. If the regex matched but Name does not appear literally, the whole
                    // content follows as one untagged phrase.
                    newList.Add(new Phrase(result.Name, tagName));
                    phrase.Content.Split(new string[] { result.Name }, StringSplitOptions.RemoveEmptyEntries).ToList().ForEach(s => newList.Add(new Phrase(s)));
                }
                else {
                    newList.Add(phrase);
                }
            }
            return newList;
        }


        /// <summary>
        /// 通过corpus打tag
        /// </summary>
        /// <param name="list">输入的列表</param>
        /// <param name="corpusName">corpus的名字</param>
        /// <param name="tagName">打tag的名字</param>
        /// <returns>打tag后的新列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<Phrase> TagByCorpusReserveValue(List<Phrase> list, string corpusName, string tagName) {
            List<Util.ResumeCorpus> corpus = MetaData.corpusDict[corpusName];

            var newList = new List<Phrase>();
            foreach (Phrase phrase in list) {
                if (!phrase.Tags.Contains("原子")) {
                    newList.Add(phrase);
                    continue;
                }

                var result = corpus.Where(c => c.Regex.IsMatch(phrase.Content)).FirstOrDefault();
                if (result != null) {
                    // Unlike TagByCorpus, the phrase's full content is kept and tagged, and it is
                    // not split on the entry name.
                    newList.Add(new Phrase(phrase.Content, tagName));
                }
                else {
                    newList.Add(phrase);
                }
            }
            return newList;
        }

        /// <summary>
        /// A phrase counts as long when punctuation and blank characters make up at least 20% of
        /// its characters and Util.Util.TrueLength exceeds 34. For example, 8 such characters in 40
        /// give exactly 0.2. An empty string gives 0/0 = NaN, which fails the comparison and
        /// returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        //判断是否为长短语
        static bool IsLongPhrase(string phrase) {
            if ((double)phrase.Where(c => Util.Util.IsPunctuation(c) || Util.Util.IsBlank(c)).Count() / phrase.Length >= 0.2 && Util.Util.TrueLength(phrase) > 34) {
                return true;
            }
            return false;
        }
    }
}

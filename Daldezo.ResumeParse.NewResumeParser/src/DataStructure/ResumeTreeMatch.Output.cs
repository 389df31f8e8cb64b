/*
 * Keeps an ordered linked list of paragraph ranges over phrase indices and renders it as text.
 * AddRange checks each range and links it either at the head, when it starts at index 0, or right
 * after the range that ends just before it, so a range can only be added once its predecessor is
 * in the list. GetOutputString walks the list in order and writes a heading for each range,
 * followed by one line per phrase index. All messages, labels and separators come from the
 * embedded string table through LookupText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.NewResumeParser.ParseException;

namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    /// <summary>
    /// 簡歴テキストの段落分け構造を保持しておくためのクラス
    /// </summary>
    partial class ResumeTreeMatch
    {
        #region メソッド

        /// <summary>
        /// 引数に渡されたRangeをリストに加える
        /// </summary>
        /// <param name="range"></param>
        private void AddRange(ParagraphRange range)
        {
            if (range == null)
            {
                throw new ArgumentNullException(LookupText(7504));
            }
            // A range needs a paragraph name, and its bounds must be non-negative with MinIndex no
            // greater than MaxIndex.
            if (string.IsNullOrEmpty(range.ParagraphName))
            {
                throw new ArgumentException(LookupText(7536));
            }
            // 範囲の確認
            if (range.MinIndex < 0 || range.MaxIndex < 0 || range.MaxIndex < range.MinIndex)
            {
                throw new ArgumentException(LookupText(7586));
            }

            bool added = false;
            // 先頭から始まる範囲なら先頭に追加
            if (range.MinIndex == 0)
            {
                // A range starting at index 0 goes to the head without looking at what the list
                // already holds.
                this.linkedRangeList.AddFirst(range);
                added = true;
            }
            else
            {
                // 直前で終わる範囲の後ろに追加
                for (LinkedListNode<ParagraphRange> node = this.linkedRangeList.First; node != null; node = node.Next)
                {
                    // For example, a node covering 0–4 accepts a range with MinIndex 5; the first
                    // matching node wins.
                    if (node.Value.MaxIndex + 1 == range.MinIndex)
                    {
                        this.linkedRangeList.AddAfter(node, range);
                        added = true;
                        break;
                    }
                }
            }

            // A range with no neighbour ending just before it, such as MinIndex 7 when no node
            // ends at 6, fails with ParserException.
            if (!added)
            {
                throw new ParserException(LookupText(7586));
            }
        }

        #region 段落分けの出力メソッド
        /// <summary>
        /// 文字列出力
        /// </summary>
        /// <returns></returns>
        public string GetOutputString()
        {
            StringBuilder stb = new StringBuilder();
            // Range indices index this phrase list, so each MaxIndex must be below its count.
            List<Phrase> pList = ((Text)this.text).ToPhraseList();

            foreach (ParagraphRange range in this.linkedRangeList)
            {
                stb.AppendLine(string.Format(LookupText(7628), range.ParagraphName));

                // Both bounds are inclusive.
                for (int i = range.MinIndex; i <= range.MaxIndex; i++)
                {
                    if (pList[i].Assigned)
                    {
                        string line = string.Concat(i, LookupText(7642), pList[i].Content.Trim());
                        // Appends filler until the line is at least 50 characters, so assigned
                        // fields line up in one column.
                        while (line.Length < 50)
                        {
                            line = line + LookupText(5918);
                        }
                        line = line + LookupText(7650) + pList[i].AssignedField;
                        stb.AppendLine(line);
                    }
                    else
                    {
                        // Unassigned phrases keep their untrimmed content and get no field.
                        stb.AppendLine(string.Concat(i, LookupText(7642), pList[i].Content));
                    }
                }

                // Two blank lines separate each paragraph block from the next.
                stb.AppendLine();
                stb.AppendLine();
            }

            return stb.ToString();
        }

        public static void OutputParagraphContent(
            object content, object path, object filename)
        {
        }

        #endregion

        /// <summary>
        /// 埋め込まれた文字列を番号から取得する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal static string LookupText(int index)
        {
            return (string)ResourceStrings.StringLookup.Lookup(index);
        }

        #endregion
    }
}

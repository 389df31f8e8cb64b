/*
 * Holds one line of text with its position and the phrases found in it. Copy gives a duplicate
 * whose phrase list can change without touching the original.
 */
using System.Collections.Generic;
using System.Linq;

namespace Daldezo.ResumeParse.Common.ParseModel
{
    /// <summary>
    /// 一行文本及其短语
    /// </summary>
    public class Line
    {
        public Line()
        {
            // Starts with an empty list so callers can add phrases at once. The setter can still
            // replace it with null.
            Phreses = new List<Phrase>();
        }

        public int Index { get; set; }

        public string Content { get; set; }

        public int StartIndex { get; set; }

        /// <summary>
        /// 行内短语（名称沿用调用方的拼写）
        /// </summary>
        public List<Phrase> Phreses { get; set; }

        internal Line Copy()
        {
            Line line = (Line)MemberwiseClone();
            // MemberwiseClone copies Index, Content and StartIndex but shares the list. The list
            // is replaced here by a new one built from each phrase's Copy, and a null list stays
            // null.
            line.Phreses = Phreses == null ? null : Phreses.Select(p => p.Copy()).ToList();
            return line;
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace Daldezo.ResumeParse.Common.ParseModel
{
    /// <summary>
    /// 整篇简历文本，按行分好并标好字段概率
    /// </summary>
    public class Text
    {
        public Text()
        {
            Lines = new List<Line>();
        }

        public string Content { get; set; }

        public List<Line> Lines { get; set; }

        /// <summary>
        /// All phrases of all lines, in order; each call gives a new list of the same phrase
        /// objects.
        /// </summary>
        public List<Phrase> ToPhraseList()
        {
            return Lines.SelectMany(l => l.Phreses).ToList();
        }
    }
}

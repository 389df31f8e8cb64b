using System;
using System.Collections.Generic;
using System.Linq;

namespace Daldezo.ResumeParse.Common.ParseModel
{
    /// <summary>
    /// 段落：一个简历部分的若干行，以及该部分的字段列表
    /// </summary>
    public class Paragraph
    {
        public Paragraph(string name) : this(name, null)
        {
        }

        public Paragraph(string name, Type type)
        {
            Name = name;
            Type = type;
            Lines = new List<Line>();
        }

        /// <summary>
        /// 段落名称，如 WorkExperience
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 段落对应的简历模型类型
        /// </summary>
        public Type Type { get; set; }

        public List<string> FieldList { get; set; }

        public List<Line> Lines { get; set; }

        /// <summary>
        /// Deep copy: new lines, phrases and probability dictionaries, so changing the copy leaves
        /// this paragraph as it was.
        /// </summary>
        public Paragraph Copy()
        {
            Paragraph paragraph = new Paragraph(Name, Type);
            paragraph.FieldList = FieldList == null ? null : new List<string>(FieldList);
            paragraph.Lines = Lines == null ? null : Lines.Select(l => l.Copy()).ToList();
            return paragraph;
        }
    }
}

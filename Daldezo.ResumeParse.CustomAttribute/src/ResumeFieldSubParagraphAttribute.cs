/*
 * Attribute naming a sub-paragraph; it mirrors the paragraph attribute but is its own type, so the
 * two tags are told apart by type.
 */
using System;

namespace Daldezo.ResumeParse.CustomAttribute
{
    /// <summary>
    /// 子段落
    /// </summary>
    public class ResumeFieldSubParagraphAttribute : Attribute
    {
        protected string paragraph;

        public ResumeFieldSubParagraphAttribute(string paragraph)
        {
            this.paragraph = paragraph;
        }

        public string Paragraph
        {
            get { return paragraph; }
        }
        
    }
}

/*
 * Attribute naming a paragraph for the element it marks; its only constructor requires the name,
 * which is read-only afterward.
 */
using System;

namespace Daldezo.ResumeParse.CustomAttribute
{
    /// <summary>
    /// 段落
    /// </summary>
    public class ResumeFieldParagraphAttribute : Attribute
    {
        protected string paragraph;

        public ResumeFieldParagraphAttribute(string paragraph)
        {
            this.paragraph = paragraph;
        }

        public string Paragraph
        {
            get { return paragraph; }
        }
        
    }
}

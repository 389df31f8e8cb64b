/*
 * A question attached to a job. It has a sequence number, a question text, a type and up to four
 * answers, each with its own score.
 */
using System;

namespace Garlavik.Ats.Model
{
    public class JobQuestion
    {
        public int Id { get; set; }
        public int JobId { get; set; }
        public int Sequence { get; set; }
        public string Question { get; set; }
        public int Type { get; set; }
        public string TypeName { get; set; }
        /// <summary>
        /// AnswerA through AnswerD pair with AnswerApoint through AnswerDpoint by letter. Each
        /// question therefore offers at most four scored choices.
        /// </summary>
        public string AnswerA { get; set; }
        public string AnswerB { get; set; }
        public string AnswerC { get; set; }
        public string AnswerD { get; set; }
        public int AnswerApoint { get; set; }
        public int AnswerBpoint { get; set; }
        public int AnswerCpoint { get; set; }
        public int AnswerDpoint { get; set; }

        /// <summary>
        /// 1 职位问题
        /// 2 能力问题
        /// </summary>
        public int QuestionType { get; set; }
    }
}

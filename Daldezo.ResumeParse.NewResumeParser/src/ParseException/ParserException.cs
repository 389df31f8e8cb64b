using System;

namespace Daldezo.ResumeParse.NewResumeParser.ParseException
{
    /// <summary>
    /// Raised by the range and tree code when the phrase ranges it works on are inconsistent.
    /// </summary>
    public class ParserException : Exception
    {
        public ParserException(string message)
            : base(message)
        {
        }
    }
}

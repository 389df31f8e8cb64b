/*
 * Keeps the constructor's message in a field; GetResultMsg returns it unchanged, so null stays
 * null, unlike Message.
 */
using System;

namespace Daldezo.ResumeParse.Service.Contract.Result
{
    public class ResultException:Exception
    {
        string msg;
        public ResultException(string msg)
            : base(msg)
        {
            this.msg = msg;
        }
        public string GetResultMsg()
        {
            return msg;
        }
    }
}

/*
 * Holds the outcome of a send as a success flag and message; SMS results also carry the mobile
 * numbers.
 */
using System;
using System.Collections.Generic;

namespace Garlavik.Ats.Model
{
    public class SendResult
    {
        public Boolean Success { get; set; }
        public String Message { get; set; }
    }

    public sealed class SendSmsResult : SendResult
    {
        public IEnumerable<String> Mobiles { get; set; }
    }
}

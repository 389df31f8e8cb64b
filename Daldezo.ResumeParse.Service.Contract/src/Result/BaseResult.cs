/*
 * Holds the status flag and message that both resume result types serialize with their payload.
 */
using System.Runtime.Serialization;

namespace Daldezo.ResumeParse.Service.Contract.Result
{
    [DataContract()]
    public class BaseResult
    {
        [DataMember()]
        public bool Status { get; set; }
        [DataMember()]
        public string Message { get; set; }
    }
}

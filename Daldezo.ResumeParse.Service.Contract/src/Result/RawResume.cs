/*
 * Result holding a raw resume analysis and a completion boost, with status and message inherited
 * from BaseResult.
 */
using System.Runtime.Serialization;

using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Service.Contract.Result
{
    [DataContract()]
    public class RawResume:BaseResult
    {
        [DataMember()]
        public AnalyseRawResume AnalyseRawResume { get; set; }
        [DataMember()]
        public double CompletionBoost { get; set; }
    }
}

/*
 * Result holding a standard Resume and a completion boost, with status and message inherited from
 * BaseResult.
 */
using Garlavik.Daldezo.Services.DataContracts.Seeking;
using System.Runtime.Serialization;

namespace Daldezo.ResumeParse.Service.Contract.Result
{
    [DataContract()]
    public class StandardResume : BaseResult
    {
        [DataMember()]
        public Resume Resume { get; set; }
        [DataMember()]
        public double CompletionBoost { get; set; }
    }

 
}

/*
 * Describes a kind of trade by Id, Name and Description, together with an associated
 * TradeOperation value.
 */
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Trading
{
    [DataContract]
    public sealed class TradeType
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public TradeOperation Operation { get; set; }
    }
}

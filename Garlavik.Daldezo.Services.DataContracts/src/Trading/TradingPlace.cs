/*
 * A record of Id, Name and Description used as TradeDetail.Place. It has no IExtensibleDataObject,
 * so unknown incoming members are dropped.
 */
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Trading
{
    [DataContract]
    public sealed class TradingPlace
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}

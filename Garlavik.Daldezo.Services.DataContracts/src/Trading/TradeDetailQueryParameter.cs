/*
 * Filter for trade queries. TradeType and TradingPlace are nullable ints so they can be left
 * unset, while the two DateTime bounds read as DateTime.MinValue when absent.
 */
using System;
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Trading
{
    [DataContract]
    public sealed class TradeDetailQueryParameter
    {
        [DataMember]
        public int? TradeType { get; set; }
        [DataMember]
        public int? TradingPlace { get; set; }
        [DataMember]
        public DateTime TradeDateStarting { get; set; }
        [DataMember]
        public DateTime TradeDateEnding { get; set; }
        [DataMember]
        public string EmployerName { get; set; }
   
    }
}

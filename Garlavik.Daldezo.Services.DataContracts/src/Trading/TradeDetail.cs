/*
 * Records one trade, with its amounts held as decimal. It has no IExtensibleDataObject, so unknown
 * incoming members are dropped.
 */
using System;
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Trading
{
    [DataContract]
    public sealed class TradeDetail
    {
        [DataMember]
        public string TradeNo { get; set; }
        [DataMember]
        public int EmployerId { get; set; }
        [DataMember]
        public int Operator { get; set; }
        /// <summary>
        /// TradeType and Place are nested objects, each serialized with its Id, Name and
        /// Description.
        /// </summary>
        [DataMember]
        public TradeType TradeType { get; set; }
        [DataMember]
        public TradingPlace Place { get; set; }
        [DataMember]
        public decimal Price { get; set; }
        [DataMember]
        public int Quantity { get; set; }
        [DataMember]
        public decimal Discount { get; set; }
        /// <summary>
        /// TotalFee and Balance are stored values, and nothing here derives TotalFee from Price,
        /// Quantity and Discount.
        /// </summary>
        [DataMember]
        public decimal TotalFee { get; set; }
        [DataMember]
        public DateTime TradeDate { get; set; }
        [DataMember]
        public decimal Balance { get; set; }
        [DataMember]
        public string Remark { get; set; }
    }
}

/*
 * Outcome of a trade call carrying the resulting Balance. No member is required, so an empty
 * message reads as Result false, Balance 0, ErrorCode 0 and a null Message.
 */
using System;
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Trading
{
    [DataContract]
    [Serializable]
    public sealed class TradedResult : IExtensibleDataObject
    {
        [DataMember]
        public bool Result { get; set; }
        [DataMember]
        public decimal Balance { get; set; }
        [DataMember]
        public int ErrorCode { get; set; }
        [DataMember]
        public string Message { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }
}

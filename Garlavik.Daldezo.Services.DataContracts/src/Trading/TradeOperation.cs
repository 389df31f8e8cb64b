using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Trading
{
    /// <summary>
    /// 表示交易操作的枚举类型。
    /// </summary>
    [DataContract]
    public enum TradeOperation : byte
    {
        /// <summary>
        /// 表示该交易仅仅为记账。
        /// </summary>
        [EnumMember]
        Tally,

        /// <summary>
        /// 表示该交易是进账。
        /// </summary>
        [EnumMember]
        Income,

        /// <summary>
        /// 表示该交易是出账。
        /// </summary>
        [EnumMember]
        Expenditure,
    }
}

/*
 * Lists the transfer encodings an attachment may use; QuotedPrintable, value 0, is what an unset
 * field holds.
 */
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 传输编码
    /// </summary>
    [DataContract(Namespace=StringHelper.DataContractNamespace)]
    public enum TransferEncoding {
        [EnumMember]
        QuotedPrintable,

        [EnumMember]
        Base64,
        [EnumMember]
        SevenBit,
        [EnumMember]
        Unknown
    }
}

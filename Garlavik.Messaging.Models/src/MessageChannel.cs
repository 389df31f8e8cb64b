/*
 * Names the provider that should carry a message.
 */
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 消息通道
    /// </summary>
    [DataContract(Namespace=StringHelper.DataContractNamespace)]
    public sealed class MessageChannel : IExtensibleDataObject {
        /// <summary>
        /// Required, so deserialization fails when Provider is absent from the data.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Provider{ get; set; }

        /// <summary>
        /// Keeps members this version does not know, so they survive a round trip.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}

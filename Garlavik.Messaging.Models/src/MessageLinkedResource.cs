using System;
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    /// <summary>
    /// Resource that an HTML alternate view refers to. Its content type is the default.
    /// </summary>
    [DataContract(Namespace=StringHelper.DataContractNamespace)]
    public sealed class MessageLinkedResource : MessageAttachmentBase {
        public MessageLinkedResource(byte[] data) : base(data) { ContentType = new MessageContentType(); }

        /// <summary>
        /// Optional link to the resource, serialized with the data.
        /// </summary>
        [DataMember]
        public Uri ContentLink{ get; set; }
    }
}

/*
 * Represents an alternate body view: a byte payload with a content type, an optional base URI and
 * its own collection of linked resources. The two shorter constructors chain into the
 * MessageContentType overload, which uses the default application/octet-stream type when none is
 * given.
 */
using System;
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 表实文本体
    /// </summary>
    [DataContract(Namespace=StringHelper.DataContractNamespace)]
    public sealed class MessageAlternateView : MessageAttachmentBase {
        /// <summary>
        /// The empty media type makes MessageContentType fall back to its default type.
        /// </summary>
        public MessageAlternateView(byte[] data) : this(data, string.Empty) { }

        public MessageAlternateView(byte[] data, string mediaType) : this(data, new MessageContentType(mediaType)) { }

        public MessageAlternateView(byte[] data, MessageContentType contentType)
            : base(data) {
            // LinkedResources starts empty and has a private setter, so callers fill this instance
            // rather than replace it.
            LinkedResources = new MessageLinkedResourceCollection();
            if(contentType == null)
                ContentType = new MessageContentType();
            else
                ContentType = contentType;
        }

        /// <summary>
        /// 邮件的基础URI
        /// </summary>
        [DataMember]
        public Uri BaseUri{ get; set; }

        [DataMember]
        public MessageLinkedResourceCollection LinkedResources{ get; private set; }
    }
}

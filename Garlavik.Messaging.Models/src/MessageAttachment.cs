/*
 * Represents a named attachment with a byte payload. Every constructor ends in the three-argument
 * one, which builds the content type from a media type string.
 */
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models
{
    /// <summary>
    /// 表示一个附加资源项
    /// </summary>
    [DataContract(Namespace=StringHelper.DataContractNamespace)]
    public sealed class MessageAttachment : MessageAttachmentBase {
        public MessageAttachment(byte[] data) : this(data, (MessageContentType)null) { }

        /// <summary>
        /// A null content type is passed on as an empty string, which the main constructor turns
        /// into the default application/octet-stream type.
        /// </summary>
        public MessageAttachment(byte[] data, MessageContentType contentType) : this(data, null, contentType ==null ? string.Empty : contentType.ToString()) { }

        public MessageAttachment(byte[] data, string name, string mediaType) : base(data) {
            if(string.IsNullOrEmpty(mediaType))
                ContentType = new MessageContentType();
            else
                ContentType = new MessageContentType(mediaType);

            // Name may be null; the two shorter constructors always pass null for it.
            Name = name;
        }

        /// <summary>
        /// 附加项名称
        /// </summary>
        [DataMember]
        public string Name{ get; set; }
    }
}

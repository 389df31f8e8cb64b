/*
 * Wraps a MIME content type string and falls back to application/octet-stream when none is given.
 */
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    [DataContract(Namespace=StringHelper.DataContractNamespace)]
    public sealed class MessageContentType {
        internal static readonly string Default = "application/octet-stream";

        public MessageContentType() : this(Default) { }

        public MessageContentType(string contentType) {
            // Null and empty both map to the default, so an instance built by a constructor never
            // returns an empty string from ToString.
            if(string.IsNullOrEmpty(contentType))
                m_ContentType = Default;
            else
                m_ContentType = contentType;
        }

        /// <summary>
        /// There is no property, so the private field itself is the serialized member.
        /// </summary>
        [DataMember(IsRequired=true)]
        private string m_ContentType;

        public override string ToString() {
            return m_ContentType;
        }
    }
}

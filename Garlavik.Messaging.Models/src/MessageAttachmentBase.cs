/*
 * Serves as the common base of attachments, alternate views and linked resources, holding the
 * payload bytes, content id, content type and transfer encoding. Its constructor is internal, so
 * only this assembly can derive from it, and each subclass shown sets ContentType itself.
 * TransferEncoding starts as QuotedPrintable, the enum's zero value, until it is set.
 */
using System;
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 附件的基类
    /// </summary>
    [DataContract(Namespace = StringHelper.DataContractNamespace)]
    public abstract class MessageAttachmentBase {
        internal MessageAttachmentBase(byte[] data){
            if(data==null)
                throw new ArgumentNullException("data");
            // Both null and zero-length arrays are rejected, so a freshly constructed instance
            // always has data.
            if(data.Length == 0)
                throw new ArgumentException("data长度不能为0");

            // Only the array reference is stored, so later changes to the caller's array show
            // through ContentData.
            ContentData = data;
        }

        /// <summary>
        /// 附件唯一标识
        /// </summary>
        [DataMember]
        public string ContentId{ get; set; }

        [DataMember]
        public MessageContentType  ContentType{ get; protected set; }

        /// <summary>
        /// 传输编码
        /// </summary>
        [DataMember]
        public TransferEncoding TransferEncoding{ get; set; }

        /// <summary>
        /// 附件数据
        /// </summary>
        [DataMember]
        public byte[] ContentData{ get; protected set; }
    }
}

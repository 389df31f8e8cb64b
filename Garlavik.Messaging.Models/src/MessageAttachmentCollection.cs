/*
 * Provides a serializable list of named attachments; AddRange rejects a null source and otherwise
 * appends each item in order through Add.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 消息附加资源集合
    /// </summary>
    [CollectionDataContract(Namespace=StringHelper.DataContractNamespace)]
    public sealed class MessageAttachmentCollection : Collection<MessageAttachment> {

        public void AddRange(IEnumerable<MessageAttachment> collection) {
            if(collection == null)
                throw new ArgumentNullException("collection");

            foreach(var item in collection)
                Add(item);
        }
    }
}

/*
 * Provides a serializable list of alternate views; AddRange rejects a null source first, then
 * appends each item in order through Add.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    [CollectionDataContract(Namespace=StringHelper.DataContractNamespace)]
    public sealed class MessageAlternateViewCollection : Collection<MessageAlternateView> {
        public void AddRange(IEnumerable<MessageAlternateView> collection) {
            if(collection == null)
                throw new ArgumentNullException("collection");

            foreach(var item in collection)
                Add(item);
        }
    }
}

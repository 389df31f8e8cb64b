using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 链接资源集合
    /// </summary>
    [CollectionDataContract(Namespace=StringHelper.DataContractNamespace)]
    public sealed class MessageLinkedResourceCollection : Collection<MessageLinkedResource> { }
}

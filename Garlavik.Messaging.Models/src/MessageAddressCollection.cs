/*
 * Holds a message's addresses as a serializable collection of MessageAddress. It adds overloads
 * that build a MessageAddress from strings, and a ToString that joins the entries with commas.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Text;

namespace Garlavik.Messaging.Models {
    /// <summary>

    /// 消息地址集合


    /// </summary>


    [CollectionDataContract(Namespace=StringHelper.DataContractNamespace)]
    public sealed class MessageAddressCollection : Collection<MessageAddress>
    {
        /// <summary>
        /// 重写方法，返回地址的字符串展现


        /// </summary>

        public override string ToString() {

            // The separator starts empty and becomes "," after the first item, so it only appears
            // between entries: addresses a and b give "a,b", and an empty collection gives "".
            var sb = new StringBuilder();
            string s = "";
            foreach(var item in this) {
                sb.AppendFormat("{0}{1}", s, item);
                s = ",";
            }
            return sb.ToString();
        }

        /// <summary>
        /// Any checking of the string is left to the MessageAddress constructor.
        /// </summary>
        public void Add(string address) {
            Add(new MessageAddress(address));

        }
        public void Add(string address, string displayName) {
            Add(new MessageAddress(address, displayName));

        }

        /// <summary>
        /// A null source throws before anything is added; otherwise each item goes through Add in
        /// order.
        /// </summary>
        public void AddRange(IEnumerable<MessageAddress> collection) {
            if(collection == null)
                throw new ArgumentNullException("collection");

            foreach(var item in collection)
                Add(item);

        }

    }

}

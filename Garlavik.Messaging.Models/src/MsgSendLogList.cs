/*
 * Carries one page of send log rows, with the total count and the page index, as returned by
 * GetMsgSendLogList.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models
{
    [DataContract]
    public class MsgSendLogList
    {
        [DataMember]
        public List<MsgSendLog> List { get; set; }
        [DataMember]
        public int TCount { get; set; }
        [DataMember]
        public int PIndex { get; set; }
    }
}

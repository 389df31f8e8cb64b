/*
 * Holds the credentials for a posting site, plus JobBoard, an obsolete subclass of PostSite that
 * adds no members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.HiPost
{
    [DataContract]
    public sealed class Account
    {
        /// <summary>
        /// IsRequired makes deserialization fail when UserName or UserPassword is absent from the
        /// message.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }
        [DataMember(IsRequired = true)]
        public string UserPassword { get; set; }

        [DataMember]
        public IDictionary<string, string> Properties { get; set; }
    }

    [DataContract]
    [Obsolete("请使用PostSite代替")]
    public sealed class JobBoard : PostSite
    {
    }
}

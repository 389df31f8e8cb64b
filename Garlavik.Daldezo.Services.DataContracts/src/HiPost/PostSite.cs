/*
 * Names a target site and the Account used there, with an optional session id and free-form string
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.HiPost
{
    [DataContract]
    public class PostSite
    {
        [DataMember(IsRequired = true)]
        public string Name { get; set; }
        [DataMember(IsRequired = true)]
        public Account Account { get; set; }
        /// <summary>
        /// Nullable, so an absent SessionId stays null rather than becoming Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid? SessionId { get; set; }
        [DataMember]
        public IDictionary<string, string> Properties { get; set; }
    }
}

/*
 * Extends PostedResult's outcome fields with a session id and a byte payload whose kind
 * ContentType names.
 */
using System;
using System.Runtime.Serialization;
using System.Net;

namespace Garlavik.Daldezo.Services.DataContracts.HiPost
{
    [DataContract]
    [Serializable]
    public class GeneralPostedResponse : PostedResult,IExtensibleDataObject
    {
        [DataMember]
        public Guid SessionId { get;set;}
        [DataMember]
        public string ContentType { get;set;}
        [DataMember]
        public byte[] Data { get;set;}
        /// <summary>
        /// Cookies and ResponseUri lack [DataMember], so the data contract serializer neither
        /// writes nor reads them.
        /// </summary>
        public CookieContainer Cookies { get; set; }
        public Uri ResponseUri { get; set; }

        #region IExtensibleDataObject 成员

        /// <summary>
        /// This explicit reimplementation means calls through IExtensibleDataObject use this
        /// storage, not the public ExtensionData inherited from PostedResult.
        /// </summary>
        ExtensionDataObject IExtensibleDataObject.ExtensionData
        {
            get;
            set;
        }

        #endregion
    }
}

/*
 * Identifies a posted job to refresh. Title and TargetID must be present to deserialize, while ID
 * may be absent and then stays null.
 */
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Recruiting
{
    [DataContract]
    public sealed class RefreshingJob:IExtensibleDataObject
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember(IsRequired=true)]
        public string Title { get; set; }
        [DataMember(IsRequired=true)]
        public string TargetID { get; set; }
        public ExtensionDataObject ExtensionData
        {
            get;set;
        }
    }
}

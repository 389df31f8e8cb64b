/*
 * Sign-in outcome in which Result and Message must be present to deserialize, while ErrorCode is 0
 * when absent.
 */
namespace Garlavik.Daldezo.Services.DataContracts.HiPost
{
    using System.Runtime.Serialization;

    [DataContract]
    public class SignInResult : IExtensibleDataObject
    {
        [DataMember(IsRequired = true)]
        public bool Result { get; set; }
        [DataMember(IsRequired = true)]
        public string Message { get; set; }
        [DataMember]
        public int ErrorCode { get; set; }
        /// <summary>
        /// Holds unknown incoming members so they survive being sent on again.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}

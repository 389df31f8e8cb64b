/*
 * Has no data members; ExtensionData only keeps unknown incoming fields for round trips.
 */
using System.Runtime.Serialization;

namespace Daldezo.ResumeParse.Service.Contract
{
    [DataContract()]
    public class ParseParameter : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }
}

/*
 * Input for both parse operations: the resume's language, a source string and the resume text
 * itself.
 */
using System.Runtime.Serialization;

using Garlavik.Daldezo.Services.DataContracts.Seeking;

namespace Daldezo.ResumeParse.Service.Contract
{
    [DataContract()]
    public class ResumeText : IExtensibleDataObject
    {
        /// <summary>
        /// DataContractSerializer stores members it does not recognize here and writes them out
        /// again on reserialization.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public ResumeLanguage Language { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember()]
        public string Text { get; set; }
    }
}

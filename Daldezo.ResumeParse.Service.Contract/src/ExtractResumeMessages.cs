/*
 * Request and response bodies of the ExtractResume call: the request pairs extraction parameters
 * with the resume text, and the response wraps one extracted result. Namespace "" leaves the
 * serialized members without a contract namespace, so their names match the bodies shown.
 */
using System.Runtime.Serialization;

using Garlavik.Daldezo.Services.Clients.ResumeExtraction;

namespace Daldezo.ResumeParse.Service.Contract
{
    /// <summary>
    /// The body of IResumeExtraction.ExtractResume: {"Parameter":{…},"ResumeText":{…}}.
    /// </summary>
    [DataContract(Namespace = "")]
    public class ExtractResumeRequest
    {
        [DataMember]
        public ExtractParameter Parameter { get; set; }
        [DataMember]
        public ResumeText ResumeText { get; set; }
    }

    /// <summary>
    /// The answer of IResumeExtraction.ExtractResume: {"ExtractResumeResult":{…}}.
    /// </summary>
    [DataContract(Namespace = "")]
    public class ExtractResumeResponse
    {
        [DataMember]
        public ResumeExtractedResultOfResume ExtractResumeResult { get; set; }
    }
}

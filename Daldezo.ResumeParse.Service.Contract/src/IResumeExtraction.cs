using System;
using System.ServiceModel;
using System.ServiceModel.Web;

using Garlavik.Daldezo.Services.DataContracts.Seeking;
using Garlavik.Daldezo.Services.Clients.ResumeExtraction;

namespace Daldezo.ResumeParse.Service.Contract
{
    [ServiceContract()]
    public interface IResumeExtraction
    {
        /// <summary>
        /// The JSON body must be an object with "Parameter" and "ResumeText" properties, and the
        /// answer is an object with "ExtractResumeResult"; renaming any of them breaks existing
        /// callers. The two parameters travel in one Bare request object (and the answer in one
        /// response object) because Mono cannot read a Wrapped body of two parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "ExtractResume",
            BodyStyle = WebMessageBodyStyle.Bare
        )]
        ExtractResumeResponse ExtractResume(ExtractResumeRequest request);
    }
}

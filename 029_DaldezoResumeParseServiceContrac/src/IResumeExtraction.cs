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
        /// Wrapped body style means the JSON body must be an object with "Parameter" and
        /// "ResumeText" properties; renaming either MessageParameter breaks existing callers.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "ExtractResume",
            BodyStyle = WebMessageBodyStyle.Wrapped
        )]
        ResumeExtractedResultOfResume ExtractResume(
           [MessageParameter(Name = "Parameter")] ExtractParameter parameter,
           [MessageParameter(Name = "ResumeText")] ResumeText resumeText
       );
    }
}

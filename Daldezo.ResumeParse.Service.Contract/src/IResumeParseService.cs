/*
 * Declares a WCF contract with two operations that take the same parse parameter and resume text
 * and return either a raw analysis result or a standard resume result.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

using Daldezo.ResumeParse.Common.DataContracts;
using Garlavik.Daldezo.Services.DataContracts.Seeking;
using Daldezo.ResumeParse.Service.Contract.Result;
using RawResume = Daldezo.ResumeParse.Service.Contract.Result.RawResume;

namespace Daldezo.ResumeParse.Service.Contract
{
    /// <summary>
    /// This namespace becomes part of the message XML names, so changing it breaks existing
    /// clients.
    /// </summary>
    [ServiceContract(Namespace = "http://ResumeParseService.example")]
    public interface IResumeParseService
    {
        [OperationContract]
        RawResume ParseRawResume(ParseParameter parameter, ResumeText resumeText);
        [OperationContract]
        StandardResume ParseStandardResume(ParseParameter parameter, ResumeText resumeText);
    }
}

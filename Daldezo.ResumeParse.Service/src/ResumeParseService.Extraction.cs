using Daldezo.ResumeParse.Service.Contract;

namespace Daldezo.ResumeParse.Service
{
    public partial class ResumeParseService
    {
        /// <summary>
        /// Called by the constructor once the provider exists; no part of the class implements
        /// it, so the call compiles away.
        /// </summary>
        partial void Initialize(ResumeParseService service);

        /// <summary>
        /// The JSON operation: its request object carries ExtractResume's two parameters and its
        /// response object the result.
        /// </summary>
        ExtractResumeResponse IResumeExtraction.ExtractResume(ExtractResumeRequest request)
        {
            return new ExtractResumeResponse { ExtractResumeResult = ExtractResume(request.Parameter, request.ResumeText) };
        }
    }
}

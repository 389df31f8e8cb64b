/*
 * Lists resume languages; Unknown is value zero, so unset values default to it.
 */
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    public enum ResumeLanguage
    {
        Unknown,
        Chinese,
        English
    }
}

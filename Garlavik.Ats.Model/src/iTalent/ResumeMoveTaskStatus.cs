/*
 * Status codes for a resume move task, from 1 to 5.
 */
namespace Garlavik.Ats.Model.iTalent
{
    public enum ResumeMoveTaskStatus
    {
        Applied = 1,
        Rejected = 2,
        Success = 3,
        Failed = 4,
        InProcess = 5
    }
}

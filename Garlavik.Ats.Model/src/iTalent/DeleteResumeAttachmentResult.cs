/*
 * Result codes for an attempt to delete a resume attachment.
 */
namespace Garlavik.Ats.Model.iTalent
{
    public enum DeleteResumeAttachmentResult
    {
        Success = 1,
        AttachmentNotFound = 2,
        NoAuth = 3
    }
}

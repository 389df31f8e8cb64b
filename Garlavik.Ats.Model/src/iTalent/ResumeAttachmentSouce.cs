/*
 * Codes for where a resume attachment came from, starting at one.
 */
namespace Garlavik.Ats.Model.iTalent
{
    public enum ResumeAttachmentSouce
    {
        Daldezo = 1,
        iAgency = 2,
        CareerSite = 3,
        InviteUpload = 4
    }
}

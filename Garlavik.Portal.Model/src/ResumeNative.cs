/*
 * Carries only a resume ID and no other resume data.
 */
namespace Garlavik.Portal.Model
{
    public class ResumeNative
    {
        public int ResumeId { get; set; }
    }
}

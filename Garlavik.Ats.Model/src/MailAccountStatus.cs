/*
 * Status codes for a mail account, stored in one byte.
 */
namespace Garlavik.Ats.Model
{
    public enum MailAccountStatus : byte
    {
        Enabled = 0x1,
        Disabled = 0x2,
        Deleted = 0x3
    }
}

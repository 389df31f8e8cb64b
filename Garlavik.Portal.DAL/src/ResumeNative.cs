/*
 * Declares an empty class with only a parameterless constructor.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Garlavik.Portal.DAL
{
    public class ResumeNative
    {
        public ResumeNative()
        { }
    }
}

/*
 * Creates instances through Enterprise Library policy injection, so configured call handlers wrap
 * their methods.
 */
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection;
using Microsoft.Practices.Unity;

namespace Daldezo.ResumeParse.Service.Provider
{
    public class ProviderFactory
    {
        public static T Create<T>()
        {
            return PolicyInjection.Create<T>();
        }
    }
}

// Stand-in for Enterprise Library Logging's CustomTraceListenerData (not served by any registry): names the
// configuration shape of a custom listener, which LoggingSettings builds from its type and initializeData.
namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    public class CustomTraceListenerData
    {
    }
}

/*
 * Holds the shared XML namespace used by this assembly's data contracts.
 */
namespace Garlavik.Messaging.Models {
    static class StringHelper {
        internal const string DataContractNamespace = "Garlavik.Messaging.Models";
    }
}

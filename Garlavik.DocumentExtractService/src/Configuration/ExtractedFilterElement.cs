/*
 * Represents one configuration element and reads its name attribute from the base class's property
 * store by key.
 */
using System.Configuration;

namespace Garlavik.DocumentExtractService.Configuration
{
    internal class ExtractedFilterElement : ConfigurationElement
    {
        /// <summary>
        /// This key must stay identical to the indexer key in the getter.
        /// </summary>
        [ConfigurationProperty("name")]
        internal string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return (string)this["name"];
            }

        }
    }
}

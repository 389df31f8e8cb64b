/*
 * View models: sites with int-keyed post results and accounts plus an email, and result records
 * with int-keyed sites.
 */
using System.Collections.Generic;

namespace Garlavik.Portal.Model.View
{
    public class Hipost
    {
        public List<HipostSite> Sites { get; set; }
        public Dictionary<int, bool> PostResultDictionary { get; set; }
        public Dictionary<int, HipostAccount> PostAccountDictionary { get; set; }
        public string Email { get; set; }
    }

    public class HipostResult
    {
        /// <summary>
        /// Fully qualified, since plain HipostResult here names this class.
        /// </summary>
        public List<Garlavik.Portal.Model.HipostResult> HipostResults { get; set; }
        public Dictionary<int, HipostSite> HipostSiteDictionary { get; set; }
    }

    
}

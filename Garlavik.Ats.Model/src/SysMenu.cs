/*
 * Menu entry linked to its parent by string ParentId, with level, module code and selection state.
 */
using System;
namespace Garlavik.Ats.Model
{
    [Serializable]
    public class SysMenu
    {
        public String Id { get; set; }
        public String Name { get; set; }
        public String ParentId { get; set; }
        public String ModuleCode { get; set; }
        public Int32 Level { get; set; }
        public Boolean Selected { get; set; }
    }
}

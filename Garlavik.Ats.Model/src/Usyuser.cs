/*
 * Serializable account record holding an id, a name and the id of the employer it belongs to.
 */
using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 系统帐号
    /// </summary>
    [Serializable]
    public class Usyuser
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int EmployerId { get; set; }
    }
}

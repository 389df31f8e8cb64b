/*
 * Holds permission data as plain property bags: permissions tied to a module, controller and
 * action, per-action login and authorization flags, and selectable operations grouped by function
 * and module.
 */
using System;

namespace Garlavik.Ats.Model
{
    public class Usypermission
    {
        public int Id { get; set; }

        public String Name { get; set; }

        public String Mod { get; set; }

        public String Controller { get; set; }

        public String Action { get; set; }

        public String Description { get; set; }
    }

    public class UsypermissionAction
    {
        public int Id { get; set; }

        public String Controller { get; set; }

        public String Action { get; set; }

        public Boolean RequiredAuth { get; set; }

        public Boolean ReturnUrl { get; set; }

        public String Description { get; set; }

        public Boolean RequiredLogin { get; set; }
    }

    [Serializable]
    public class UsypermissionOper
    {
        public virtual int Id { get; set; }

        public virtual String Name { get; set; }

        public virtual String Description { get; set; }

        public virtual Boolean Selected { get; set; }

        public virtual int FunctionId { get; set; }

        public virtual int ModuleId { get; set; }

        /// <summary>
        /// Two operations are equal when their Id values match, whatever their names or Selected
        /// flags; null or an object of another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            UsypermissionOper oper = obj as UsypermissionOper;
            if (oper == null)
            {
                return false;
            }

            return Id.Equals(oper.Id);
        }

        /// <summary>
        /// Returns Id itself so that hash codes agree with Equals: two operations with Id 7 share a
        /// bucket and collapse to one entry in a hash set.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        public virtual string RequiredApplication { get; set; }
    }
}

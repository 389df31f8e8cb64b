/*
 * Named entry owned by an employer. It is typed by ResumeFavoriteType and stores a level, a parent
 * reference and creator details.
 */
using System;

namespace Garlavik.Ats.Model
{
    public class ResumeFavorite
    {
        public int Id { get; set; }
        public int EmployerId { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        public ResumeFavoriteType Type { get; set; }
        public int ParentDir { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}

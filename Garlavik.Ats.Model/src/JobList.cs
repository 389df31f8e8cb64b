/*
 * Slim job row holding only id, name and last update time.
 */
using System;

namespace Garlavik.Ats.Model
{
    public class JobList
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime updated_date { get; set; }
    }
}

/*
 * Flat display row for a favorited resume, with the resume id and favorite id plus summary fields
 * that are all strings, including age and work years.
 */
namespace Garlavik.Ats.Model.ViewModel
{
    public class EntlibFavoriteResumeView
    {
        public int ResumeId { get; set; }
        public string Name { get; set; }
        public string Age { get; set; }
        public string CurrentTitle { get; set; }
        public string CurrentEmployer { get; set; }
        public string IntendLocation { get; set; }
        public string Degree { get; set; }
        public string School { get; set; }
        public string WorkYears { get; set; }
        public int FavoriteId { get; set; }
    }
}

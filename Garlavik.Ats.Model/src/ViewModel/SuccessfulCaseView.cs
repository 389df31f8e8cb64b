/*
 * Flat view model for a company shown as a successful case, with its name, introduction, logo,
 * domain and industry.
 */
namespace Garlavik.Ats.Model.ViewModel
{
    public class SuccessfulCaseView
    {
        public int EmployerId { get; set; }
        public string CompanyName { get; set; }
        public string Introduction { get; set; }
        public string CareersiteDomain { get; set; }
        public string LogoUrl { get; set; }
        public string CnNameAbbr { get; set; }
        public int IndustryId { get; set; }
    }
}

/*
 * Pairs a company name with its job count, held as text.
 */
namespace Garlavik.Portal.Model
{
    public class SearchResultCompetitionCompany
    {
        public string Name { get; set; }
        public string JobCount { get; set; }
    }
}

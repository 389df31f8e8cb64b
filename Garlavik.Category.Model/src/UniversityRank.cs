/*
 * Holds a whole University object with its rank number and RankId; it does not derive from
 * BaseModel.
 */
namespace Garlavik.Category.Model
{
    public class UniversityRank
    {
        public int Id { get; set; }

        public University University { get; set; }

        public int Rank { get; set; }

        public int RankId { get; set; }
    }
}

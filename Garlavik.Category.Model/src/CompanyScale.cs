/*
 * Company size category that holds a lower and an upper numeric bound.
 */
namespace Garlavik.Category.Model
{
    public class CompanyScale : BaseModel
    {
        public int ScalarLower { get; set; }

        public int ScalarUpper { get; set; }
    }
}

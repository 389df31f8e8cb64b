/*
 * Company type category carrying only the inherited Id, Name and NameEn.
 */
namespace Garlavik.Category.Model
{
    public class CompanyType : BaseModel
    {
    }
}

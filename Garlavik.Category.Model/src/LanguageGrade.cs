/*
 * Language grade category tied to a language through its numeric LanguageId.
 */
namespace Garlavik.Category.Model
{
    public class LanguageGrade : BaseModel
    {
        public int LanguageId { get; set; }
    }
}

/*
 * Currency category that adds a code and a display sign to the names.
 */
namespace Garlavik.Category.Model
{
    public class Currency : BaseModel
    {
        public string Code { get; set; }

        public string Sign { get; set; }
    }
}

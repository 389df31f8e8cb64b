/*
 * Entry time category carrying only the inherited identifier and the two names.
 */
namespace Garlavik.Category.Model
{
    public class EntryTime : BaseModel
    {
    }
}

namespace Garlavik.Category.Model
{
    /// <summary>
    /// 英语口语
    /// </summary>
    public class ForeignOral : BaseModel
    {
    }
}

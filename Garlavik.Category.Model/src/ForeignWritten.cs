namespace Garlavik.Category.Model
{
    /// <summary>
    /// 外语笔试
    /// </summary>
    public class ForeignWritten : BaseModel
    {
    }
}

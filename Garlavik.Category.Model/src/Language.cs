namespace Garlavik.Category.Model
{
    /// <summary>
    /// 外语语种
    /// </summary>
    public class Language : BaseModel
    {
    }
}

namespace Garlavik.Category.Model
{
    /// <summary>
    /// 性别
    /// </summary>
    public sealed class Gender : BaseModel
    {
    }
}

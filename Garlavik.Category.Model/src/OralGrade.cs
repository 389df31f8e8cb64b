namespace Garlavik.Category.Model
{
    /// <summary>
    /// 口语等级
    /// </summary>
    public sealed class OralGrade : BaseModel
    {
    }
}

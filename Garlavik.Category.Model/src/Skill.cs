namespace Garlavik.Category.Model
{
    /// <summary>
    /// 技能类型
    /// </summary>
    public sealed class Skill : BaseModel
    {
    }
}

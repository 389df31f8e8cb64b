namespace Garlavik.Category.Model
{
    /// <summary>
    /// 工作类型
    /// </summary>
    public class JobType : BaseModel
    {
    }
}

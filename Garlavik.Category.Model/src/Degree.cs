namespace Garlavik.Category.Model
{
    /// <summary>
    /// 学历
    /// </summary>
    public class Degree : BaseModel
    {
    }
}

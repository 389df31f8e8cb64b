namespace Garlavik.Category.Model
{
    /// <summary>
    /// 应聘人员评级
    /// </summary>
    public class Grade : BaseModel
    {
    }
}

namespace Garlavik.Category.Model
{
    /// <summary>
    /// 婚姻状况
    /// </summary>
    public sealed class MaritalStatus : BaseModel
    {
    }
}

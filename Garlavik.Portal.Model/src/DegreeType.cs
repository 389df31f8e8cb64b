namespace Garlavik.Portal.Model
{
    /// <summary>
    /// 学历，值与类别库 t_degree 的 id 相同（较高学历 id 较大）
    /// </summary>
    public enum DegreeType
    {
        Bachelor = 4
    }
}

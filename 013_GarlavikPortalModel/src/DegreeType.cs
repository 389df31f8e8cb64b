namespace Garlavik.Portal.Model
{
    /// <summary>
    /// 学历，值与类别库 t_degree 的 id 相同
    /// </summary>
    public enum DegreeType
    {
        HighSchool = 1,
        TechnicalSchool = 2,
        JuniorCollege = 3,
        Bachelor = 4,
        Master = 5,
        Doctor = 6
    }
}

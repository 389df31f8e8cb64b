namespace Garlavik.Portal.Model
{
    /// <summary>
    /// 英语等级，值与类别库 t_language_grade 中英语（language_id 1）等级的 id 相同
    /// </summary>
    public enum EnglishLevel
    {
        Fair = 1,
        Good = 2,
        Grade4 = 3,
        Grade6 = 4,
        Fluent = 5,
        Grade8 = 6,
        Proficient = 7
    }
}

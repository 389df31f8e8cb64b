namespace Garlavik.Portal.Model
{
    /// <summary>
    /// 英语等级，值与类别库 t_language_grade 中英语（language_id 1）等级的 id 相同（较高等级 id 较大）
    /// </summary>
    public enum EnglishLevel
    {
        Grade6 = 4
    }
}

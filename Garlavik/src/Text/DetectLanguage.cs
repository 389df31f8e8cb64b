namespace Garlavik.Text
{
    /// <summary>
    /// 检测编码类型
    /// </summary>
    public enum DetectLanguage
    {
        /// <summary>
        /// 日文
        /// </summary>
        Japanese = 1,
        /// <summary>
        /// 中文
        /// </summary>
        Chinese = 2,
        /// <summary>
        /// 简体中文
        /// </summary>
        SimplifiedChinese = 3,
        /// <summary>
        /// 繁体中文
        /// </summary>
        TraditionalChinese = 4,
        /// <summary>
        /// 韩文
        /// </summary>
        Korean = 5,
        /// <summary>
        /// 未知
        /// </summary>
        Unknow = 6
    }
}

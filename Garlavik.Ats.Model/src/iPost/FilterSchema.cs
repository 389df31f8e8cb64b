namespace Garlavik.Ats.Model.iPost
{
    /// <summary>
    /// Numbers start at 1; a default 0 matches no mode.
    /// </summary>
    public enum FilterSchema
    {
        /// <summary>
        /// 正常模式
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 提示模式
        /// 天津、南京
        /// </summary>
        Prompt = 2,

        /// <summary>
        /// 拒绝模式
        /// </summary>
        Reject = 3
    }
}

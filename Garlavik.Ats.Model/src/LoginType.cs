namespace Garlavik.Ats.Model
{
    /// <summary>
    /// AutoLogin takes the implicit value 2.
    /// </summary>
    public enum LoginType
    {
        /// <summary>
        /// 手动登录
        /// </summary>
        ManualLogin = 1,

        /// <summary>
        /// 自动登录
        /// </summary>
        AutoLogin
    }
}

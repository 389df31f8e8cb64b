namespace Garlavik.Ats.Model.Follow
{
    /// <summary>
    /// Numbers are stored; 0 is not a member, so a default value matches none.
    /// </summary>
    public enum FollowPromptWay
    {
        /// <summary>
        /// 邮件
        /// </summary>
        Email = 1,
        /// <summary>
        /// 提示
        /// </summary>
        Dashboard = 2,
        /// <summary>
        /// 短信
        /// </summary>
        Sms = 3
    }
}

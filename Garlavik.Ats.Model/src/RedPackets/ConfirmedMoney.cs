namespace Garlavik.Ats.Model.RedPackets
{
    /// <summary>
    /// Amount actually paid out and what remains after a gift is confirmed.
    /// </summary>
    public class ConfirmedMoney
    {
        /// <summary>
        /// 实际发放金额（单位：毛）
        /// </summary>
        public int ActualMoney { get; set; }

        /// <summary>
        /// 余额（单位：分）
        /// </summary>
        public int Balance { get; set; }
    }
}

namespace Garlavik.Ats.Model.RedPackets
{
    /// <summary>
    /// 红包结果
    /// </summary>
    public class RedPacketResult
    {
        /// <summary>
        /// 红包领取状态
        /// </summary>
        public GrabRedPacketResultStatus Status { get; set; }

        /// <summary>
        /// 红包金额（单位：分）
        /// 只有当红包结果是成功时才有此金额
        /// </summary>
        public int Money { get; set; }

        /// <summary>
        /// 已领取的总金额（单位：分）
        /// 无论领取失败还是成功，都会返回已领取的总金额
        /// </summary>
        public int SumOfMoney { get; set; }
    }
}

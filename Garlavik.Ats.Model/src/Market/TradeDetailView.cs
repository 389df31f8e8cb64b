using System;

namespace Garlavik.Ats.Model.Market
{
    /// <summary>
    /// 交易行业
    /// </summary>
    public class TradeDetailView
    {
        /// <summary>
        /// 账户剩余
        /// </summary>
        public Decimal Balance { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        public Decimal Discount { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public Int32 Operator { get; set; }

        /// <summary>
        /// 购买地点
        /// </summary>
        public String Place { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public Decimal Price { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public Int32 Quantity { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public String Remark { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public Decimal TotalFee { get; set; }

        /// <summary>
        /// 交易日期
        /// </summary>
        public DateTime TradeDate { get; set; }

        /// <summary>
        /// 交易单号
        /// </summary>
        public String TradeNo { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        public String TradeType { get; set; }
    }
}

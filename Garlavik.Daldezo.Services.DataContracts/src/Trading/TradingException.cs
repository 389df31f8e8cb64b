using System;
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Trading
{
    /// <summary>
    /// The fault the trading service sends when a trade is refused (ITrading.Trade's fault contract).
    /// </summary>
    [Serializable]
    public class TradingException : Exception
    {
        public TradingException()
        {
        }

        public TradingException(string message)
            : base(message)
        {
        }

        protected TradingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

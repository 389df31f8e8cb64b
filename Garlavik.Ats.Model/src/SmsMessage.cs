using System;
using System.Collections.Generic;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 短信消息
    /// </summary>
    public class SmsMessage
    {
        /// <summary>
        /// 手机号码
        /// </summary>
        public IList<String> Phones { get; set; }

        /// <summary>
        /// 文本内容
        /// </summary>
        public String Content { get; set; }
    }
}

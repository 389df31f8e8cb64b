/*
 * Maps an employer to the code of the target server it is redirected to, with the insertion date.
 */
using System;

namespace Garlavik.Ats.Model
{
    public class RedirectionMapping
    {
        public Int32 EmployerId { get; set; }

        /// <summary>
        /// 目标服务器代码
        /// </summary>
        public String ServerCode { get; set; }

        public DateTime InsDate { get; set; }
    }
}

using System;

namespace Garlavik.Ats.Model.Market
{
    /// <summary>
    /// 应用程序
    /// </summary>
    public class Apps
    {
        /// <summary>
        /// Apps Id
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// AppsName
        /// </summary>
        public string AppsName { get; set; }
        /// <summary>
        /// Keyword
        /// </summary>
        public string Keyword { get; set; }
    }
}

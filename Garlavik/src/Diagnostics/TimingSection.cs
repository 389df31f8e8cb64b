using System;

namespace Garlavik.Diagnostics
{
    /// <summary>
    /// 提供<see cref="Timing"/>的便捷的调用方式
    /// </summary>
    public class TimingSection : IDisposable
    {
        /// <summary>
        /// Null when timing is disabled, because Start returned null.
        /// </summary>
        private Timing timing;

        /// <summary>
        /// 初始化<see cref="TimingSection"/>实例
        /// </summary>
        /// <param name="name"></param>
        public TimingSection(string name)
        {
            // Timing starts at construction and ends at Dispose, so use this with a using block
            // around the code being measured.
            timing = Timing.Start(name);
        }

        /// <summary>
        /// 释放<see cref="TimingSection"/>实例占用的资源
        /// </summary>
        public void Dispose()
        {
            if (timing != null)
            {
                // The elapsed time is recorded in the statistics and the return value is
                // discarded.
                Timing.Stop(timing);
            }
        }
    }
}

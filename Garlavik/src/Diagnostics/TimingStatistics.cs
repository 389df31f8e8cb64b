/*
 * Accumulates the durations reported for one timing name: invocation count, total, maximum,
 * minimum and sum of squares, from which it derives the average and the standard deviation. Append
 * updates all of them under one private lock, and ToString reads them under the same lock to
 * produce a consistent seven-field, tab-separated row. The integer properties round milliseconds
 * up, while ToString keeps one decimal place.
 */
using System;

namespace Garlavik.Diagnostics
{
    public sealed class TimingStatistics
    {       
        /// <summary>
        /// 初始化<see cref="TimingStatistics"/>实例
        /// </summary>
        /// <param name="name"></param>
        internal TimingStatistics(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            this.Name = name;
        }

        /// <summary>
        /// 获取测定的名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 调用总耗时
        /// </summary>
        public int TotalTime {
            // This rounds up, so a total of 12.1 ms reads as 13.
            get { return (int)Math.Ceiling(this.m_TotalTime.TotalMilliseconds); }
        }

        /// <summary>
        /// 调用次数
        /// </summary>
        public int InvokeCount {
            get { return this.m_InvokeCount; }
        }

        /// <summary>
        /// 调用平均耗时
        /// </summary>
        public int AvgTime {
            get {
                // With no invocations yet, the average is 0 instead of a division by zero.
                if (m_InvokeCount.Equals(0))
                {
                    return 0;
                }

                // For example, 10 ms over 3 calls is 3.33 ms, which is reported as 4.
                return (int)Math.Ceiling(this.m_TotalTime.TotalMilliseconds / m_InvokeCount);
            }
        }

        /// <summary>
        /// 调用最大耗时
        /// </summary>
        public int MaxTime {
            get { return (int)Math.Ceiling(this.m_MaxTime.TotalMilliseconds); }
        }

        /// <summary>
        /// 调用最小耗时
        /// </summary>
        public int MinTime {
            get { return (int)Math.Ceiling(this.m_MinTime.TotalMilliseconds); }
        }

        /// <summary>
        /// 标准差
        /// </summary>
        public int StandardDeviation {
            // GetStandardDeviation already floors its result, so the cast to int loses nothing
            // further.
            get { return (int)this.GetStandardDeviation(); }
        }

        /// <summary>
        /// Filled in by Timing.Registe when the name is first registered, as is Source.
        /// </summary>
        public int ProcessID { get; set; }

        public string Source { get; set; }

        private int m_InvokeCount = 0;
        private TimeSpan m_TotalTime = new TimeSpan(0);
        private TimeSpan m_MaxTime = new TimeSpan(0);
        private TimeSpan m_MinTime = new TimeSpan(0);
        /// <summary>
        /// Sum of the squared durations in milliseconds. Together with m_TotalTime, it lets the
        /// standard deviation be computed without keeping every sample.
        /// </summary>
        private double m_TotalTimeSquare = 0;
        private readonly object m_LockObject = new object();

        internal void Append(Timing timing)
        {
            if (timing == null)
            {
                throw new ArgumentNullException("timing");
            }

            lock (m_LockObject)
            {
                m_InvokeCount++;
                m_TotalTime += timing.InvokeTime;
                m_TotalTimeSquare += timing.InvokeTime.TotalMilliseconds * timing.InvokeTime.TotalMilliseconds;

                // A zero value counts as not yet set, so the first call seeds both extremes. A
                // zero-length measurement therefore leaves the minimum open to replacement by the
                // next call.
                if (m_MaxTime == default(TimeSpan) || timing.InvokeTime > m_MaxTime)
                {
                    m_MaxTime = timing.InvokeTime;
                }

                if (m_MinTime == default(TimeSpan) || m_MinTime > timing.InvokeTime)
                {
                    m_MinTime = timing.InvokeTime;
                }
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            string retStr;
            lock (m_LockObject)
            {
                // The fields are name, total, count, average, maximum, minimum and standard
                // deviation, in milliseconds to one decimal place, matching the header written by
                // TextTimingLogger.
                retStr = string.Format(
                    "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}",
                    this.Name,
                    Math.Round(this.m_TotalTime.TotalMilliseconds, 1),
                    this.m_InvokeCount,
                    Math.Round(this.m_TotalTime.TotalMilliseconds / this.m_InvokeCount, 1),
                    Math.Round(this.m_MaxTime.TotalMilliseconds, 1),
                    Math.Round(this.m_MinTime.TotalMilliseconds, 1),
                    Math.Round(this.GetStandardDeviation(), 1));
            }

            return retStr;
        }

        private double GetStandardDeviation()
        {
            // A single sample has no spread, and the n - 1 divisor below would be zero.
            if (m_InvokeCount <= 1)
            {
                return 0;
            }

            var average = m_TotalTime.TotalMilliseconds / m_InvokeCount;
            var t = m_TotalTime.TotalMilliseconds;
            // This expands the sum of squared deviations as sum(x²) - 2·t·avg + n·avg². For
            // samples of 2 ms and 4 ms, that is 20 - 2·6·3 + 2·9 = 2.
            var result = m_TotalTimeSquare - 2 * t * average + m_InvokeCount * average * average;

            // V = sqrt(  Sum( X(i) * X(i) )/ (n - 1) )
            var stdDev = Math.Sqrt(result / (m_InvokeCount - 1));

            // Continuing the example, sqrt(2 / 1) is 1.41, which floors to 1.
            return Math.Floor(stdDev);
        }
    }
}

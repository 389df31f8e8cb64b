/*
 * Defines a sink that receives a batch of timing statistics to record.
 */
using System.Collections.Generic;

namespace Garlavik.Diagnostics
{
    public interface ITimingLogger
    {
        void Log(IEnumerable<TimingStatistics> timingStatistics);
    }
}

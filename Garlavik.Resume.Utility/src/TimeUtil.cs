/*
 * Extension methods that snap a DateTime to a multiple of span counted from tick zero: nearest,
 * down or up. A zero span throws DivideByZeroException, and the result's Kind is Unspecified.
 */
using System;

namespace Garlavik.Resume.Utility
{
    public static class TimeUtil
    {
        public static DateTime Round(this DateTime date, TimeSpan span)
        {
            // With a span of 10 ticks, 13 gives (13+5+1)/10 = 1, so 10, and 15 gives 2, so 20.
            long ticks = (date.Ticks + span.Ticks / 2 + 1) / span.Ticks;
            return new DateTime(ticks * span.Ticks);
        }

        public static DateTime Floor(this DateTime date, TimeSpan span)
        {
            long ticks = (date.Ticks / span.Ticks);
            return new DateTime(ticks * span.Ticks);
        }

        public static DateTime Ceil(this DateTime date, TimeSpan span)
        {
            long ticks = (date.Ticks + span.Ticks - 1) / span.Ticks;
            return new DateTime(ticks * span.Ticks);
        }
    }
}

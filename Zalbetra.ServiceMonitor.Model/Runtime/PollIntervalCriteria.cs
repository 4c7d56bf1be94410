/*
 * Checks a poll interval against fixed bounds of 1 second to 1 day. Both ends are allowed, so 1s
 * and 1d pass and 0.5s fails.
 */
using System;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    public static class PollIntervalCriteria
    {
        private static readonly TimeSpan minimum = TimeSpan.FromSeconds(1);
        private static readonly TimeSpan maximum = TimeSpan.FromDays(1);

        public static bool Accepts(Duration interval)
        {
            var timeSpan = interval.ToTimeSpan();
            return timeSpan >= minimum && timeSpan <= maximum;
        }

        public static string GetSummary()
        {
            // This text has to be changed whenever the minimum or maximum changes.
            return "Must be between 1s and 1d inclusive";
        }
    }
}

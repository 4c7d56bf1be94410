/*
 * Immutable pairing of a percentile, from 0 to 100, with an optional response time at that
 * percentile. It formats the pair as a sentence.
 */
using System;

namespace Zalbetra.ServiceMonitor.Model.Statistics
{
    public class ResponseTimePercentile
    {
        private readonly decimal percentage;
        private readonly TimeSpan? value;

        /// <summary>
        /// Instantiates a new ResponseTimePercentile instance. 
        /// </summary>
        /// <param name="percentage">The percentile (0-100)</param>
        /// <param name="value">The response time (nullable if no successful operations have been performed).</param>
        public ResponseTimePercentile(decimal percentage, TimeSpan? value)
        {
            // Both ends are allowed, so 0 and 100 are valid percentages.
            if (percentage < 0 || percentage > 100)
                throw new ArgumentOutOfRangeException("percentage", percentage, "Must be between 0 and 100");
            this.percentage = percentage;
            this.value = value;
        }

        public decimal Percentage
        {
            get { return percentage; }
        }

        public TimeSpan? Value
        {
            get { return value; }
        }

        public override string ToString()
        {
            // Example: 95 and 123.4 ms give "95% of requests received within 123 ms". A percentage
            // of 5 prints "05%", 99.5 prints "99.5%", and a null value prints "n/a".
            var valueText = value.HasValue ? value.Value.TotalMilliseconds.ToString("0") : "n/a";
            return String.Format("{0:00.##}% of requests received within {1} ms", percentage, valueText);
        }
    }
}

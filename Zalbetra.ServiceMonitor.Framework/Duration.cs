using System;

namespace Zalbetra.ServiceMonitor.Framework
{
    /// <summary>
    /// A whole number of seconds, minutes, hours or days, written as in a script: 30s, 5m, 1h, 2d.
    /// </summary>
    public class Duration
    {
        private readonly int amount;
        private readonly char unit;

        public Duration(int amount, char unit)
        {
            this.amount = amount;
            this.unit = unit;
        }

        public TimeSpan ToTimeSpan()
        {
            switch (unit)
            {
                case 's': return TimeSpan.FromSeconds(amount);
                case 'm': return TimeSpan.FromMinutes(amount);
                case 'h': return TimeSpan.FromHours(amount);
                default: return TimeSpan.FromDays(amount);
            }
        }

        public override string ToString()
        {
            return amount.ToString() + unit;
        }
    }
}

/*
 * Tests the framework value types. Percentages are parsed and printed with the culture given, and
 * are compared after rounding to four decimals. ScheduledTime checks its ranges, compares by value
 * and prints zero-padded hours and minutes.
 */
using System;
using System.Globalization;
using Xunit;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// A fixed culture keeps the group and decimal separators the same on every machine.
        /// </summary>
        private static readonly CultureInfo EnUs = new CultureInfo("en-US");

        [Fact]
        public void PercentageParsesAndPrintsWithGroupSeparators()
        {
            Percentage percent;
            Assert.True(Percentage.TryParse("1,234.5%", EnUs, out percent));
            Assert.Equal(1234.5m, percent.PercentValue);
            Assert.Equal("1,234.5%", percent.ToString(EnUs));
            // 0.1 as a fraction prints as "10%".
            Assert.Equal("10%", Percentage.FromDecimal(0.1m).ToString(EnUs));
        }

        [Fact]
        public void PercentageRejectsTextWithoutPercentSign()
        {
            Percentage percent;
            Assert.False(Percentage.TryParse("12.5", EnUs, out percent));
            // A failed parse leaves the out value null.
            Assert.Null(percent);
        }

        [Fact]
        public void PercentageEqualityUsesFourDecimalRounding()
        {
            // 12.34567 rounds to 12.3457 at four decimals, so the two are equal. 12.3456 and
            // 12.3457 still differ.
            Assert.Equal(Percentage.FromPercentage(12.3457m), Percentage.FromPercentage(12.34567m));
            Assert.NotEqual(Percentage.FromPercentage(12.3456m), Percentage.FromPercentage(12.3457m));
        }

        [Fact]
        public void ScheduledTimeChecksRanges()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new ScheduledTime(24, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => new ScheduledTime(0, 60));
            // A negative time of day is rejected like an hour of 24 or a minute of 60.
            Assert.Throws<ArgumentOutOfRangeException>(() => new ScheduledTime(TimeSpan.FromMinutes(-5)));
        }

        [Fact]
        public void ScheduledTimeComparesByValueAndPrintsZeroPadded()
        {
            // One day, 9 hours, 5 minutes and 45 seconds keeps only 09:05. The day and the seconds
            // do not count toward equality.
            var time = new ScheduledTime(new TimeSpan(1, 9, 5, 45));
            Assert.True(time == new ScheduledTime(9, 5));
            Assert.NotEqual(new ScheduledTime(9, 6), time);
            Assert.Equal("09:05", time.ToString());
        }
    }
}

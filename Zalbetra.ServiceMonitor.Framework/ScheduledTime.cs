/*
 * Represents a time of day to the minute, with the hour kept in 0–23 and the minute in 0–59. It
 * can be built from a TimeSpan or from hour and minute values. Two instances are equal when both
 * fields match. ToTimeSpan turns it back into an offset from midnight, and ToString gives "HH:mm"
 * text.
 */
using System;

namespace Zalbetra.ServiceMonitor.Framework
{
    public class ScheduledTime : IEquatable<ScheduledTime>
    {
        private readonly int hour;
        private readonly int minute;

        /// <summary>
        /// Only the Hours and Minutes components are taken, so a span of 1.02:30:45 becomes 02:30.
        /// Negative spans have negative components, which the range check rejects.
        /// </summary>
        public ScheduledTime(TimeSpan timeOfDay)
            : this(timeOfDay.Hours, timeOfDay.Minutes)
        {
        }

        public ScheduledTime(int hour, int minute)
        {
            if (hour < 0 || hour > 23)
            {
                throw new ArgumentOutOfRangeException("hour", hour, "Must be between 0 and 23");
            }
            if (minute < 0 || minute > 59)
            {
                throw new ArgumentOutOfRangeException("minute", minute, "Must be between 0 and 59");
            }

            this.hour = hour;
            this.minute = minute;
        }

        public int Hour
        {
            get { return this.hour; }
        }

        public int Minute
        {
            get { return this.minute; }
        }

        public bool Equals(ScheduledTime other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return other.hour == this.hour && other.minute == this.minute;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(ScheduledTime))
            {
                return false;
            }
            return Equals((ScheduledTime)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines both fields, e.g. 10:30 gives (10 * 397) ^ 30 = 3996; unchecked keeps
                // any overflow from throwing.
                return (this.hour * 397) ^ this.minute;
            }
        }

        public static bool operator ==(ScheduledTime left, ScheduledTime right)
        {
            // Static object.Equals treats two nulls as equal and a single null as unequal;
            // otherwise it calls the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(ScheduledTime left, ScheduledTime right)
        {
            return !Equals(left, right);
        }

        public TimeSpan ToTimeSpan()
        {
            // Seconds are always zero, so the result is the time since midnight at whole-minute
            // precision.
            return new TimeSpan(this.hour, this.minute, 0);
        }

        public override string ToString()
        {
            // Both parts are zero-padded to two digits, e.g. 7:05 prints as "07:05".
            return String.Format("{0:00}:{1:00}", this.hour, this.minute);
        }
    }
}

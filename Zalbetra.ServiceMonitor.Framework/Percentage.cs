/*
 * Holds a percentage as a decimal percent figure rounded to four places, so 12.5 means 12.5% and
 * 0.125 as a fraction. It is built from a percent figure, from a fraction via FromDecimal, or by
 * parsing text such as "12.5 %" with a chosen culture. Value gives the fraction back, and ToString
 * prints only the decimals that are significant. Equality and hashing both use the rounded percent
 * figure.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Zalbetra.ServiceMonitor.Framework
{
    public class Percentage
    {
        private readonly decimal percentValue;

        public static bool TryParse(string text, out Percentage percent)
        {
            return TryParse(text, CultureInfo.CurrentCulture, out percent);
        }

        public static bool TryParse(string text, CultureInfo culture, out Percentage percent)
        {
            // Matches optional spaces, an optional minus, a run of digits, dots and commas, then
            // "%" at the very end; decimal.TryParse then decides whether those separators are
            // valid for the culture.
            var match = Regex.Match(text, @"^\s*(-?[0-9.,]+)\s*%$");
            decimal d;

            if (match.Success && match.Groups.Count == 2 && decimal.TryParse(match.Groups[1].Value, NumberStyles.Number, culture, out d))
            {
                percent = new Percentage(d);
                return true;
            }

            percent = null;
            
            return false;
        }

        public static Percentage FromPercentage(decimal percentValue)
        {
            return new Percentage(percentValue);
        }

        public static Percentage FromDecimal(decimal value)
        {
            // Scales a fraction to a percent figure, e.g. 0.125 becomes 12.5.
            return new Percentage(value * 100);
        }

        private Percentage(decimal percentValue)
        {
            // Rounding here means equality, hashing and formatting all see the same four-decimal
            // figure; Math.Round defaults to rounding half to even, so 12.34565 becomes 12.3456.
            this.percentValue = Math.Round(percentValue, 4);
        }

        public decimal PercentValue
        {
            get { return this.percentValue; }
        }

        public decimal Value
        {
            get { return this.percentValue / 100.0M; }
        }

        public override string ToString()
        {
            return ToString(CultureInfo.CurrentCulture);
        }

        public string ToString(CultureInfo culture)
        {
            // With 12.5 this builds "N1", giving "12.5%" in the invariant culture; the N format
            // also adds group separators, as in "1,234.5%".
            var format = "N" + SignificantDecimalsCount();
            return this.percentValue.ToString(format, culture) + "%";
        }

        private int SignificantDecimalsCount()
        {
            // Worked trace: 12.5 formats as "12.5000", has four digits after the dot and three
            // trailing zeros, so it yields 1; 12 yields 0.
            var s = this.percentValue.ToString("0.0000", CultureInfo.InvariantCulture);
            if (s.Contains("."))
            {
                var trailingZeros = s.Reverse().TakeWhile(i => i == '0').Count();
                var all = s.Length - s.IndexOf('.') - 1;
                return all - trailingZeros;
            }

            return 0;
        }

        public bool Equals(Percentage other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return other.percentValue == this.percentValue;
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
            // Exact type check, so an instance of a derived type never equals a Percentage.
            if (obj.GetType() != typeof (Percentage))
            {
                return false;
            }
            return Equals((Percentage)obj);
        }

        public override int GetHashCode()
        {
            return this.percentValue.GetHashCode();
        }

        public static bool operator ==(Percentage left, Percentage right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Percentage left, Percentage right)
        {
            return !Equals(left, right);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace Zalbetra.ServiceMonitor.Framework
{
    /// <summary>
    /// Conversions of script text and helpers for the messages built from it. A malformed item
    /// throws, naming it, so the script fails to compile with that message.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// "http-get" gives "HttpGet".
        /// </summary>
        public static string ToPascalCase(this string text)
        {
            return string.Concat(text.Split('-').Select(i => i == "" ? "" : char.ToUpperInvariant(i[0]) + i.Substring(1)));
        }

        public static string ToBulletedList(this IEnumerable<string> items)
        {
            return items.Select(i => "  \u2022 " + i).Join("\r\n");
        }

        public static string Join(this IEnumerable<string> items, string separator)
        {
            return string.Join(separator, items);
        }

        public static string ToBallotBox(this bool value)
        {
            return value ? "\u2611" : "\u2610";
        }

        /// <summary>
        /// A class or interface that the type extends or implements, other than the type itself.
        /// </summary>
        public static bool DerivesFrom(this Type type, Type baseType)
        {
            return type != baseType && baseType.IsAssignableFrom(type);
        }

        public static bool HasPublicFullyStringParameterisedConstructor(this Type type)
        {
            return type.GetOperationConstructors().Any();
        }

        public static bool HasPublicFullyStringParameterisedConstructor(this Type type, int parameterCount)
        {
            return type.GetOperationConstructors().Any(i => i.GetParameters().Length == parameterCount);
        }

        /// <summary>
        /// A whole number and a unit, s, m, h or d, such as "30s" or "5m".
        /// </summary>
        public static Duration ToDuration(this string text)
        {
            var match = Regex.Match(text, @"^(\d{1,9})([smhd])$");
            if (!match.Success)
                throw new FormatException(string.Format("'{0}' is not a duration such as 30s, 5m, 1h or 2d", text));
            return new Duration(int.Parse(match.Groups[1].Value), match.Groups[2].Value[0]);
        }

        /// <summary>
        /// Addresses separated by commas or semicolons.
        /// </summary>
        public static IList<MailAddress> ToMailAddressList(this string text)
        {
            return text.Split(new[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries)
                .Select(i => new MailAddress(i.Trim()))
                .ToList();
        }

        /// <summary>
        /// Times of day in the form HH:mm, separated by commas.
        /// </summary>
        public static IList<ScheduledTime> ToScheduledTimeList(this string text)
        {
            return text.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries)
                .Select(ToScheduledTime)
                .ToList();
        }

        private static ScheduledTime ToScheduledTime(string text)
        {
            var time = text.Trim();
            var match = Regex.Match(time, @"^(\d{2}):(\d{2})$");
            if (!match.Success)
                throw new FormatException(string.Format("'{0}' is not a time of day in the form HH:mm", time));
            return new ScheduledTime(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value));
        }
    }
}

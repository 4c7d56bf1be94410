using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Zalbetra.ServiceMonitor
{
    /// <summary>
    /// Naming and constructors of script operations, in the parent namespace so that both the
    /// Framework and the Model's runtime see them.
    /// </summary>
    public static class OperationExtensions
    {
        /// <summary>
        /// The public constructors whose parameters are all strings.
        /// </summary>
        public static IList<ConstructorInfo> GetOperationConstructors(this Type type)
        {
            return type.GetConstructors()
                .Where(c => c.GetParameters().All(p => p.ParameterType == typeof(string)))
                .ToList();
        }

        /// <summary>
        /// "HttpGet" gives "http-get".
        /// </summary>
        public static string ToDashSeparated(this string text)
        {
            return Regex.Replace(text, "(?<=.)([A-Z])", "-$1").ToLowerInvariant();
        }
    }
}

/*
 * Renders an HTML page that lists every request type and response handler in a runtime
 * environment, with one bullet per public constructor. Each bullet shows the dash-separated type
 * name and its parameter placeholders. If the type can be built from those placeholder strings,
 * the bullet also shows its Description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    public class ReflectionOperationHtmlHelpBuilder
    {
        /// <summary>
        /// Any exception while building the page is returned as a plain error string instead of
        /// HTML, so callers always get text back.
        /// </summary>
        public static string GetOperationsHtmlHelp(RuntimeEnvironment runtimeEnvironment)
        {
            try
            {
                var html = new StringBuilder();

                html.Append("<html>");
                html.Append("<head><style>");
                html.Append("h1{font-size:12px;font-family:Sans-Serif;} li{font-size:10px;font-family:Sans-Serif;}");
                html.Append("</style></head>");
                html.Append("<body>");
                html.Append("<h1>Request Types</h1>");
                html.Append("<ul>");
                html.Append(string.Concat(runtimeEnvironment.PreparedRequestTypes.Select(BuildOperationHtmlSummary)));
                html.Append("</ul>");

                html.Append("<h1>Response Handlers</h1>");
                html.Append("<ul>");
                html.Append(string.Concat(runtimeEnvironment.ResponseHandlerTypes.Select(BuildOperationHtmlSummary)));
                html.Append("</ul>");

                html.Append("</body></html>");
                return html.ToString();
            }
            catch (Exception exception)
            {
                return "Error retrieving operation summary: " + exception.Message;
            }
        }

        /// <summary>
        /// A type with several operation constructors produces several list items, one per
        /// parameter list.
        /// </summary>
        private static string BuildOperationHtmlSummary(Type type)
        {
            var content = new StringBuilder();

            var constructors = type.GetOperationConstructors();

            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                // The description is worked out per constructor, because it comes from an instance
                // built with that constructor's arguments.
                var description = GetHtmlDescription(type, parameters);

                content.Append("<li>");
                content.AppendFormat("<b>{0}</b> {1}", type.Name.ToDashSeparated(), string.Join(", ", GetHtmlParameterNames(parameters)));
                // An empty description means the instance could not be built or had no readable
                // Description, so the dash is left out.
                if (description != "")
                {
                    content.AppendFormat(" - {0}", description);
                }
                content.Append("</li>");
            }

            return content.ToString();
        }

        /// <summary>
        /// Builds a throwaway instance by passing the escaped placeholder names themselves as
        /// arguments, then reads a public Description property by reflection. Any failure,
        /// including a constructor that rejects those strings, yields an empty string.
        /// </summary>
        private static string GetHtmlDescription(Type type, IEnumerable<ParameterInfo> parameters)
        {
            try
            {
                var instance = CreateInstance(type, GetHtmlParameterNames(parameters).ToList());
                return (string) instance.GetType().GetProperty("Description").GetValue(instance, new object[] {});
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Like the factory's version, this unwraps TargetInvocationException so the constructor's
        /// own exception reaches the catch in GetHtmlDescription.
        /// </summary>
        private static object CreateInstance(Type type, IEnumerable<string> arguments)
        {
            try
            {
                return Activator.CreateInstance(type, arguments.Select(i => (object)i).ToArray());
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private static IEnumerable<string> GetHtmlParameterNames(IEnumerable<ParameterInfo> parameters)
        {
            // Angle brackets are escaped so placeholders such as &lt;url&gt; render as text rather
            // than being parsed as HTML tags.
            return parameters.Select(i => "&lt;" + i.Name.ToDashSeparated() + "&gt;");
        }
    }
}

/*
 * Turns a monitor's current state into notification e-mails. Both public methods build a subject
 * from the module name and the state's notification word, then pass it to Build, which lays out
 * the HTML body.
 */
using System.Drawing;
using System.Net;
using System.Text;

namespace Zalbetra.ServiceMonitor.Model.Email
{
    /// <summary>
    /// Builds the notification e-mails of a monitor from its state.
    /// </summary>
    internal class NotificationMessageBuilder
    {
        public NotificationMessage BuildThresholdChangeSummary(Monitor monitor, Color previousColour)
        {
            // The new colour is read from the state as it is now, so the caller must capture
            // previousColour before the state changed; Green to Red gives "The state changed from
            // Green to Red."
            var newColour = monitor.CompiledModule.ColourationStrategy.GetNotificationColour(monitor.State);
            var subject = string.Format("{0} is now {1}", monitor.CompiledModule.Name, monitor.State.DefaultPresentation.GetNotificationWord());
            return Build(monitor, subject, string.Format("<p>The state changed from {0} to {1}.</p>", previousColour.Name, newColour.Name));
        }

        public NotificationMessage BuildSummary(Monitor monitor)
        {
            var subject = string.Format("Summary of {0}: {1}", monitor.CompiledModule.Name, monitor.State.DefaultPresentation.GetNotificationWord());
            return Build(monitor, subject, "");
        }

        /// <summary>
        /// The subject as a heading, the given paragraph, the state's summary and the recent failures.
        /// </summary>
        private static NotificationMessage Build(Monitor monitor, string subject, string paragraphHtml)
        {
            var body = new StringBuilder();
            // The subject and the state summary are HTML-encoded, but paragraphHtml goes in as
            // given, so callers pass ready-made markup.
            body.AppendFormat("<html><body><h1>{0}</h1>{1}", WebUtility.HtmlEncode(subject), paragraphHtml);
            body.AppendFormat("<p>{0}</p>", WebUtility.HtmlEncode(monitor.State.DefaultPresentation.GetStateSummary()));
            body.Append("<h2>Recent failures</h2><ul>");
            foreach (var failure in monitor.State.RecentFailures.GetItemsNewestFirst())
                body.AppendFormat("<li>{0}</li>", WebUtility.HtmlEncode(failure.ToListItemText()));
            body.Append("</ul></body></html>");

            return new NotificationMessage(subject, body.ToString());
        }
    }
}

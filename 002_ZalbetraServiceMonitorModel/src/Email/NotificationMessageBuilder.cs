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
            var presentation = monitor.State.DefaultPresentation;
            var newColour = monitor.CompiledModule.ColourationStrategy.GetNotificationColour(monitor.State);
            var subject = string.Format("{0} is now {1}", monitor.CompiledModule.Name, presentation.GetNotificationWord());

            var body = new StringBuilder();
            body.AppendFormat("<html><body><h1>{0}</h1>", WebUtility.HtmlEncode(subject));
            body.AppendFormat("<p>The state changed from {0} to {1}.</p>", previousColour.Name, newColour.Name);
            body.AppendFormat("<p>{0}</p>", WebUtility.HtmlEncode(presentation.GetStateSummary()));
            body.Append("<h2>Recent failures</h2><ul>");
            foreach (var failure in monitor.State.RecentFailures.GetItemsNewestFirst())
                body.AppendFormat("<li>{0}</li>", WebUtility.HtmlEncode(failure.ToListItemText()));
            body.Append("</ul></body></html>");

            return new NotificationMessage(subject, body.ToString());
        }
    }
}

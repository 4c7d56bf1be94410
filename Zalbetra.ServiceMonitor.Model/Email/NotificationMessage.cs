/*
 * Immutable subject and HTML body of one notification email, which ThresholdChangeEmailer gets
 * from a builder and ScriptEmailSender sends.
 */
using System;
using JetBrains.Annotations;

namespace Zalbetra.ServiceMonitor.Model.Email
{
    internal class NotificationMessage
    {
        private readonly string subject;
        private readonly string bodyHtml;

        /// <summary>
        /// Both parts must be non-null, but empty strings are accepted.
        /// </summary>
        public NotificationMessage([NotNull] string subject, [NotNull] string bodyHtml)
        {
            if (subject == null) throw new ArgumentNullException("subject");
            if (bodyHtml == null) throw new ArgumentNullException("bodyHtml");
            this.subject = subject;
            this.bodyHtml = bodyHtml;
        }

        public string Subject
        {
            get { return subject; }
        }

        public string BodyHtml
        {
            get { return bodyHtml; }
        }
    }
}

/*
 * Sends notification emails for one script to a fixed recipient list over SMTP. Configure must run
 * before TrySendEmail, which throws otherwise. The IConfiguration overload checks the settings and
 * passes them to the explicit overload, which stores them. Each send opens a new SmtpClient and
 * builds a MailMessage whose Body is a plain-text notice and whose real HTML travels as an
 * alternate view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.Model.Email
{
    internal class ScriptEmailSender
    {
        private readonly string scriptName;

        /// <summary>
        /// Null until Configure runs; TrySendEmail checks both this and senderEmail before sending.
        /// </summary>
        [CanBeNull] private string smtpServer;

        [CanBeNull] private MailAddress senderEmail;

        private readonly List<MailAddress> recipients;

        public ScriptEmailSender(string scriptName, IEnumerable<MailAddress> recipients)
        {
            this.scriptName = scriptName;
            // Copied into a list here, so later changes to the caller's sequence do not reach this
            // sender.
            this.recipients = recipients.ToList();
        }

        public void Configure(IConfiguration config)
        {
            // Whitespace-only server names are rejected here, while the explicit overload rejects
            // only null.
            if (string.IsNullOrWhiteSpace(config.SmtpServer))
                throw new InvalidOperationException(string.Format(
                    "SmtpServer is not set in the config. Cannot send emails from script '{0}'", scriptName));
            if (config.EmailSenderAddress == null)
                throw new InvalidOperationException(
                    string.Format(
                        "EmailSenderAddress is not set in the config. Cannot send emails from script '{0}'",
                        scriptName));
            Configure(config.SmtpServer, config.EmailSenderAddress);
        }

        public void Configure([NotNull] string smtp, [NotNull] MailAddress sender)
        {
            if (smtp == null) throw new ArgumentNullException("smtp");
            if (sender == null) throw new ArgumentNullException("sender");
            smtpServer = smtp;
            senderEmail = sender;
        }

        /// <summary>
        /// Throws InvalidOperationException when not configured. With an empty recipient list it
        /// returns without opening a connection. Errors from SmtpClient.Send are not caught here
        /// and reach the caller.
        /// </summary>
        public void TrySendEmail(NotificationMessage notification)
        {
            // if this is null, the email hasn't been configured
            if (senderEmail == null || smtpServer == null)
                throw new InvalidOperationException("Must first call Configure to set SmtpServer and EmailSenderAddress");

            // send the email only if there are recipients
            if (recipients.Any())
                using (var smtpClient = new SmtpClient(smtpServer))
                {
                    // Body is only the fallback text for clients that ignore alternate views; the
                    // HTML goes into the alternate view added below.
                    using (var message = new MailMessage
                                             {
                                                 Subject = notification.Subject,
                                                 IsBodyHtml = true,
                                                 Body = "Must be viewed using HTML-compatible email client"
                                             })
                    {
                        foreach (MailAddress recipient in recipients)
                            message.To.Add(recipient);
                        message.From = senderEmail;
                        // Disposed on its own too, since not every runtime's MailMessage disposes its views.
                        using (AlternateView htmlView = AlternateView.CreateAlternateViewFromString(notification.BodyHtml, null,
                                                                                                    "text/html"))
                        {
                            message.AlternateViews.Add(htmlView);

                            smtpClient.Send(message);
                        }
                    }
                }
        }
    }
}
